/*
 * Party roles; Mediator shares Consignee's value 1, so Monger is 2 and Consignor is set to 5.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	public enum PartyType
	{
		[SREnumDescription("Disposer")]
		Disposer, 
		[SREnumDescription("Consignee")]
		Consignee,
		[SREnumDescription("Mediator")]
		Mediator = Consignee,
		[SREnumDescription("Monger")]
		Monger,
		[SREnumDescription("Consignee")]
		Consignor = 5,
	}
}
