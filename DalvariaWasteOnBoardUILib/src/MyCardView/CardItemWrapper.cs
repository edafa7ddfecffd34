/*
 * Wraps a plain UIView as an ICardItem; this class never raises CardItemUpdated.
 */
using System;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public class CardItemWrapper: ICardItem
	{
		public CardItemWrapper (UIView contentView)
		{
			CardView = contentView;
		}

		#region ICardItem implementation

		public event EventHandler CardItemUpdated;

		public UIView CardView { get; private set; }

		#endregion		

	}
}
