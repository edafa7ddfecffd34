/*
 * Bulk service kinds: removal, delivery, exchange, empty and return, relocate.
 */
namespace Dalvaria.WasteOnBoard.Model.Bulk
{
	public enum BulkServiceTypes
	{
		Removal,
		Delivery,
		Exchange,
		EmptyAndReturn,
		Relocate,
	}
}
