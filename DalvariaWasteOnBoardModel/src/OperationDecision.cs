/*
 * Decision on a job operation: Undecided (0), or accepted, rejected, acknowledged or ignored.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum OperationDecision
	{
		Undecided,
		Accepted,
		Rejected,
		Acknowledged,
		AcceptedAutomatically,
		Ignored
	}
}
