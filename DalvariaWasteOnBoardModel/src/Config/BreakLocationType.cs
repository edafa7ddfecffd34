/*
 * Where a break is taken: Undefined (0), at Homebase, or OnRoute.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum BreakLocationType
	{
		Undefined,
		Homebase,
		OnRoute
	}
}
