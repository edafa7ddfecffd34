using System;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	/// <summary>
	/// A card shown by MyCardsView. Raising CardItemUpdated makes the view redraw it and lay it out
	/// again.
	/// </summary>
	public interface ICardItem
	{
		/// <summary>
		/// Instaces of event CardItemUpdated should be exposed publically. Other object register this event to response when this card updates
		/// </summary>
		event EventHandler CardItemUpdated;

		UIView CardView
		{
			get;
		}
    }
}
