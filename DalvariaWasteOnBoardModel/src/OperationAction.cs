namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Change a dispatcher operation asks for on a job.
	/// </summary>
	public enum OperationAction
	{
		Modify,
		Add,
		Remove,
		/// <summary>
		/// Load states of a job in transit (see JobOperationTransitRule).
		/// </summary>
		InProgress,
		Skipped,
		Blocked
	}
}
