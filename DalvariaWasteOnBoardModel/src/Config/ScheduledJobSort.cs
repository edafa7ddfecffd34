/*
 * Scheduled job sort orders with fixed values: RouteSort 0 through Window 3.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum ScheduledJobSort
	{
		RouteSort = 0,
		Sequence = 1,
		Scheduled = 2,
		Window = 3
	}
}
