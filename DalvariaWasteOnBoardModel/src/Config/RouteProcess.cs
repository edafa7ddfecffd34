/*
 * Route handling: List (0), CurrentRoute or CurrentRouteOnDetail.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum RouteProcess
	{
		List,
		CurrentRoute,
		CurrentRouteOnDetail
	}
}
