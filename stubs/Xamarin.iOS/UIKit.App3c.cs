// Stand-in for Xamarin.iOS: the UIKit members the app's map screens (002 Map/) call: a gesture recognizer
// keeps its state and the point of its last touch; a navigation controller keeps whether its bars are hidden and
// pops back to its root; a controller keeps its toolbar items; an image stretches between its caps.
using System;
using System.Linq;
using CoreGraphics;

namespace UIKit
{
	public enum UIGestureRecognizerState { Possible, Began, Changed, Ended, Cancelled, Failed }

	public partial class UIGestureRecognizer
	{
		internal CGPoint touchLocation;

		public UIGestureRecognizerState State { get; set; }
		public bool CancelsTouchesInView { get; set; } = true;

		public CGPoint LocationInView(UIView view) => touchLocation;
	}

	public partial class UITapGestureRecognizer
	{
		/// <summary>A finished tap at a point of the recognizer's view: runs the action and targets.</summary>
		public void TapAt(CGPoint point)
		{
			touchLocation = point;
			State = UIGestureRecognizerState.Ended;
			SendTap();
		}
	}
}

namespace UIKit
{
	public partial class UINavigationController
	{
		public bool ToolbarHidden { get; set; } = true;
		public bool NavigationBarHidden { get; set; }

		public void SetToolbarHidden(bool hidden, bool animated) => ToolbarHidden = hidden;
		public void SetNavigationBarHidden(bool hidden, bool animated) => NavigationBarHidden = hidden;

		/// <summary>Pops every controller above the root; returns those popped.</summary>
		public UIViewController[] PopToRootViewController(bool animated)
		{
			var popped = ChildViewControllers.Skip(1).ToArray();
			foreach (var c in popped) c.RemoveFromParentViewController();
			return popped;
		}
	}

	public partial class UIViewController
	{
		public UIBarButtonItem[] ToolbarItems { get; set; }

		public void SetToolbarItems(UIBarButtonItem[] items, bool animated) => ToolbarItems = items;
	}
}

namespace UIKit
{
	public partial class UIImage
	{
		/// <summary>The older form of CreateResizableImage: the caps are the left and top widths, mirrored right and bottom.</summary>
		public UIImage StretchableImage(nint leftCapWidth, nint topCapHeight) =>
			CreateResizableImage(new UIEdgeInsets(topCapHeight, leftCapWidth, topCapHeight, leftCapWidth), UIImageResizingMode.Stretch);
	}
}
