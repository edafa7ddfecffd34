// Stand-in for UIKit (Xamarin.iOS): the popover size setter and system bar button the add-job forms call,
// and the anchors and label state the household job header sets. Nothing is drawn.
using System;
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

namespace UIKit
{
	// The layout anchors the household job header asks for: a constraint made from an anchor keeps its constant and is
	// not active until activated; nothing is laid out.
	public partial class NSLayoutConstraint
	{
		public nfloat Constant { get; set; }
		public bool Active { get; set; }
	}

	public partial class NSLayoutDimension : Foundation.NSObject
	{
		public NSLayoutConstraint ConstraintEqualTo(nfloat constant) => new NSLayoutConstraint { Constant = constant };
	}

	public partial class UIView
	{
		NSLayoutDimension heightAnchor, widthAnchor;

		public NSLayoutDimension HeightAnchor => heightAnchor ?? (heightAnchor = new NSLayoutDimension());
		public NSLayoutDimension WidthAnchor => widthAnchor ?? (widthAnchor = new NSLayoutDimension());
		public bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;
	}

	public partial class UILabel
	{
		/// <summary>A disabled label is shown dimmed.</summary>
		public bool Enabled { get; set; } = true;
	}
}
