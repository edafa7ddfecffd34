/*
 * EBA party that adds a party kind to the fields it inherits.
 */
using Dalvaria.WasteOnBoard.Model.Config;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[System.Serializable]
	public class ConsigneeParty : EbaParty
	{
		public ConsigneeParty()
		{
		}

		public PartyType Kind
		{
			get;
			set;
		}
	}
}
