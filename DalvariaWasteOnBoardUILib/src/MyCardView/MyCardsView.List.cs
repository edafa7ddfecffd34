using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public partial class MyCardsView
	{
		/// <summary>
		/// The items to show; UpdateView shows them as the cards, in this order.
		/// </summary>
		public List<ICardItem> List { get; } = new List<ICardItem>();

		public void UpdateView()
		{
			BeginBatchUpdate();
			RemoveAllCards();
			for (int i = 0; i < List.Count; i++)
				InsertCard(i, List[i]);
			EndBatchUpdate();
		}
	}
}
