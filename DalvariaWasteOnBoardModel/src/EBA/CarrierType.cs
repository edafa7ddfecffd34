/*
 * Carrier roles with explicit values: Gatherer 0, Consignor 1, PickupParty 2, Consignee 3,
 * Carrierparty 5.
 */
namespace Dalvaria.WasteOnBoard.Model.EBA
{
	public enum CarrierType
	{
		Consignor = 1,
		Consignee = 3,
		PickupParty = 2,
		Carrierparty = 5,
		Gatherer = 0
	}
}
