// Stand-in for UIKit (Xamarin.iOS): the popover size setter the add-job form calls. Nothing is drawn.
using System.Drawing;
using CoreGraphics;

namespace UIKit
{
	public partial class UIPopoverController
	{
		public void SetPopoverContentSize(SizeF size, bool animated) => PopoverContentSize = new CGSize(size.Width, size.Height);
	}
}

namespace UIKit
{
	public partial class UIBarButtonItem
	{
		public UIBarButtonItem(UIBarButtonSystemItem systemItem) : this(systemItem, null) { }
	}
}
