using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Lifecycle state of a single job, including states set by the dispatcher.
	/// </summary>
	public enum JobStatus
	{
		[SREnumDescription("Uncompleted")]
		Uncompleted,
		[SREnumDescription("Failed")]
		Failed,
		[SREnumDescription("Completed")]
		Completed,
		[SREnumDescription("Removed by the dispatcher")]
		RemovedByDispatcher,
		[SREnumDescription("Reassigned to another truck")]
		ReassignedToOtherTruck,
		[SREnumDescription("Waiting to be accepted")]
		PendingToAdd,
		[SREnumDescription("Rejected")]
		Rejected,
		[SREnumDescription("Not started")]
		NotStarted,
		[SREnumDescription("Paused")]
		Paused,
		[SREnumDescription("Not changed")]
		NotChanged,
		/// <summary>
		/// Started by the driver and not yet completed, failed or paused.
		/// </summary>
		[SREnumDescription("In progress")]
		Processing,
		/// <summary>
		/// No status: a filter option that stands for no job state.
		/// </summary>
		[SREnumDescription("No status")]
		None
	}
}
