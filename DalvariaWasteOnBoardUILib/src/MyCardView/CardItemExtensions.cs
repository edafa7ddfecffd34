using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	/// <summary>
	/// Lets a card that raises no CardItemUpdated ask the card view holding it to lay it out again.
	/// </summary>
	public static class CardItemExtensions
	{
		public static void UpdateCardItem(this ICardItem item)
		{
			for (UIView view = item.CardView.Superview; view != null; view = view.Superview)
			{
				var cards = view as MyCardsView;
				if (cards != null)
				{
					cards.ReloadItem(item);
					return;
				}
			}
		}
	}
}
