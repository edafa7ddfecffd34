/*
 * Bulk bin tracking modes: Disabled at zero, then BinOnBinOff, DeliveryRemoval, Hybrid.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum BulkBinTrackingMode
	{
		Disabled,
		BinOnBinOff,
		DeliveryRemoval,
		Hybrid
	}
}
