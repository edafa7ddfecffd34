/*
 * Odometer source at route end: the start, current, or manually entered reading.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum EndRouteProcess
	{
		StartOdoMeter,
		CurrentOdometer,
		ManualOdometer
	}
}
