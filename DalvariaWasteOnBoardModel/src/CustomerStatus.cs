/*
 * Customer statuses: Active (0), CreditHold, NonCustomer, Terminated, ServiceStop.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum CustomerStatus
	{
		Active,
		CreditHold,
		NonCustomer,
		Terminated,
		ServiceStop
	}
}
