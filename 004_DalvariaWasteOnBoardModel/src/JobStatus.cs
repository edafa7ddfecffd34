namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Lifecycle state of a single job, including states set by the dispatcher.
	/// </summary>
	public enum JobStatus
	{
		Uncompleted,
		Failed,
		Completed,
		RemovedByDispatcher,
		ReassignedToOtherTruck,
		PendingToAdd,
		Rejected,
		NotStarted,
		Paused,
		NotChanged,
		/// <summary>
		/// Started by the driver and not yet completed, failed or paused.
		/// </summary>
		Processing,
		/// <summary>
		/// No status: a filter option that stands for no job state.
		/// </summary>
		None
	}
}
