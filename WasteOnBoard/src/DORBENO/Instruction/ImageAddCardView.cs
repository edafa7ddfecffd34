using System;
using UIKit;

namespace WasteOnBoard.DORBENO.Instruction
{
	/// <summary>
	/// A card holding a pictures view with an add button under it; the button runs addPicture.
	/// </summary>
	public class ImageAddCardView : UIView
	{
		public ImageAddCardView(UIView pictures, Action addPicture)
		{
			AddButton = new UIButton(UIButtonType.ContactAdd);
			AddButton.TouchUpInside += (s, e) => addPicture();
			AddSubview(pictures);
			AddSubview(AddButton);
		}

		public UIButton AddButton { get; }
	}
}
