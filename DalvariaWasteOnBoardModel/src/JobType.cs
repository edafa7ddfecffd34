/*
 * Job kinds: Account (0) or CashOnDelivery.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobType
	{
		Account,
		CashOnDelivery,
	}
}
