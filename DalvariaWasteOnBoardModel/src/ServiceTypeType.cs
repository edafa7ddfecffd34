/*
 * Service kinds, Pickup (0) through Relocate, with Unknown last rather than zero.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum ServiceTypeType
	{
		Pickup,
		Delivery,
		Exchange,
		EmptyAndReturn,
		Relocate,
		Unknown,
	}
}
