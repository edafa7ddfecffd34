namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// How the driver is asked about an incoming operation.
	/// </summary>
	public enum OperationPrompt
	{
		None,
		AcceptOrReject,
		Acknowledge,
		AskDriverToAcceptOrReject,
		/// <summary>
		/// Load states of a job in transit (see JobOperationTransitRule).
		/// </summary>
		OnMyWay,
		EmptyLoad,
		WaitDigOut,
		DigOutProblems,
		NormalLoad,
		WaitWeighing,
		WaitOverweight,
		Overweight,
		WaitOverload,
		Overload
	}
}
