/*
 * Operation statuses: Pending (0), Accepted, Rejected, Error.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum OperationStatus
	{
		Pending,
		Accepted,
		Rejected,
		Error
	}
}
