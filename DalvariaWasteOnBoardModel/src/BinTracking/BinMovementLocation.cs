/*
 * Where a bin movement happens; the zero default is TipSite, not Unknown.
 */
namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	public enum BinMovementLocation
	{
		TipSite,
		Depot,
		Workshop,
		CustomerSite,
		Unknown
	}
}
