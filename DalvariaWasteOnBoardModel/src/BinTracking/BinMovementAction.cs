/*
 * Bin movements: put on or off the truck, SetDeliveryDest, or EmptyAtTipSite.
 */
namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	public enum BinMovementAction
	{
		PutOnTheTruck,
	    PutOffTheTruck,
		SetDeliveryDest,
		EmptyAtTipSite
	}
}
