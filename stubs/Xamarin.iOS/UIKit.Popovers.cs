// Stand-in for Xamarin.iOS: UIKit popovers (UIPopoverController and the popover presentation controller). A popover keeps its
// content controller; presenting it prints one line. Nothing is drawn.
using System;
using System.Drawing;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	/// <summary>
	/// Keeps its content controller; presenting prints one line. As from iOS 8, the controller of the view it is
	/// presented from presents its content, so dismissing that content closes the popover.
	/// </summary>
	public partial class UIPopoverController : NSObject
	{
		public UIPopoverController(UIViewController viewController) { ContentViewController = viewController; }
		public UIViewController ContentViewController { get; }
		public CGSize PopoverContentSize { get; set; }
		public bool PopoverVisible { get; private set; }

		public void PresentFromRect(CGRect rect, UIView view, UIPopoverArrowDirection arrowDirections, bool animated)
		{
			PopoverVisible = true;
			DeviceConsole.Shown(this);
			var presenter = view;
			while (presenter != null && presenter.Controller == null) presenter = presenter.Superview;
			if (presenter != null) {
				presenter.Controller.PresentedViewController = ContentViewController;
				ContentViewController.PresentingViewController = presenter.Controller;
			}
			ContentViewController.Popover = this;
			var _ = ContentViewController.View;
			Console.WriteLine("[popover] " + UIViewController.Describe(ContentViewController));
			UIViewController.Swap(null, ContentViewController, animated);
		}

		public void Dismiss(bool animated)
		{
			if (!PopoverVisible) return;
			PopoverVisible = false;
			DeviceConsole.Hidden(this);
			ContentViewController.Popover = null;
			var presenter = ContentViewController.PresentingViewController;
			if (presenter?.PresentedViewController == ContentViewController) presenter.PresentedViewController = ContentViewController.PresentingViewController = null;
			UIViewController.Swap(ContentViewController, null, animated);
		}
	}

	public partial class UIPopoverController
	{
		public void DismissPopover(bool animated) => Dismiss(animated);
	}

	public partial class UIPopoverController
	{
		public bool IsVisible => PopoverVisible;
	}

	public partial class UIPopoverController
	{
		public UIColor BackgroundColor { get; set; }
	}

	public partial class UIPopoverController
	{
		public UIPopoverControllerDelegate Delegate { get; set; }

		public void PresentFromBarButtonItem(UIBarButtonItem item, UIPopoverArrowDirection arrowDirections, bool animated)
			=> PresentFromRect(CGRect.Empty, null, arrowDirections, animated);
	}

	public partial class UIPopoverController
	{
		/// <summary>Raised when the user closes the popover by a tap outside it (not by Dismiss).</summary>
		public event EventHandler DidDismiss;

		/// <summary>A touch outside the popover closes it, as on the device.</summary>
		internal void TouchedOutside()
		{
			Dismiss(true);
			DidDismiss?.Invoke(this, EventArgs.Empty);
		}
	}

	public partial class UIPopoverController
	{
		public void SetPopoverContentSize(SizeF size, bool animated) => PopoverContentSize = new CGSize(size.Width, size.Height);
	}

	public partial class UIPopoverControllerDelegate : NSObject
	{
	}

	/// <summary>Where a popover points: keeps what is set.</summary>
	public partial class UIPopoverPresentationController : NSObject
	{
		public UIView SourceView { get; set; }
		public CGRect SourceRect { get; set; }
		public UIBarButtonItem BarButtonItem { get; set; }
	}

	public partial class UIPopoverPresentationController
	{
		public NSObject Delegate { get; set; }
		public UIPopoverArrowDirection PermittedArrowDirections { get; set; }
	}

	[Flags] public enum UIPopoverArrowDirection : ulong { Up = 1, Down = 2, Left = 4, Right = 8, Any = 15, Unknown = ulong.MaxValue }
}
