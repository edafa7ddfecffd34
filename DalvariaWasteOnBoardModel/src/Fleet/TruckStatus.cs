/*
 * Whether a truck is logged on or logged off.
 */
namespace Dalvaria.WasteOnBoard.Model.Fleet
{
	public enum TruckStatus
	{
		LoggedOn,
		LoggedOff
	}
}
