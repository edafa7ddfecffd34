using System;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	/// <summary>
	/// Header card of a card screen: a back button (when shown) that raises BackButtonClicked, and a
	/// close button (when shown) that raises CloseButtonClicked.
	/// </summary>
	public class HeadwayHeadItem : UIView, ICardItem
	{
		public HeadwayHeadItem(bool showBackButton, bool showCloseButton) : base(new CoreGraphics.CGRect(0, 0, 768, 44))
		{
			var back = new UIButton(UIButtonType.System);
			back.Hidden = !showBackButton;
			back.TouchUpInside += (sender, e) => BackButtonClicked?.Invoke(this, e);
			AddSubview(back);
			var close = new UIButton(UIButtonType.System);
			close.Hidden = !showCloseButton;
			close.TouchUpInside += (sender, e) => CloseButtonClicked?.Invoke(this, e);
			AddSubview(close);
		}

		public event EventHandler BackButtonClicked;
		public event EventHandler CloseButtonClicked;
		public event EventHandler CardItemUpdated;

		public UIView CardView
		{
			get { return this; }
		}
	}
}
