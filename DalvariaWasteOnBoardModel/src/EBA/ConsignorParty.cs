/*
 * Models the consignor party of a transport document, adding a write-only VIHB value and a party
 * kind to EbaParty.
 */
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[System.Serializable]
	public class ConsignorParty : EbaParty
	{
		#region Properties

		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _vihb;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private PartyType _partyType;

		public string Vihb {set {_vihb = value;}}

		public PartyType Kind {set {_partyType = value;}}

		#endregion
	}
}
