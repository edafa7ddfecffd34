// Stand-in for Xamarin.iOS: UIKit containers and bars: navigation controllers, bars and items, bar button items, toolbars, tab bar
// and split view controllers. They keep their controllers, items and what is set, and, on the screen, raise the appearance
// calls of the controllers they show and hide; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UINavigationController : UIViewController
	{
		public UINavigationController() { }
		public UINavigationController(UIViewController rootViewController) { PushViewController(rootViewController, false); }

		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			set {
				var top = TopViewController;
				foreach (var c in ChildViewControllers) c.RemoveFromParentViewController();
				foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c);
				Replace(top, TopViewController, false);
			}
		}
		public UIViewController TopViewController => ChildViewControllers.LastOrDefault();
		public UIViewController VisibleViewController => PresentedViewController ?? TopViewController;
		internal override IEnumerable<UIViewController> Showing => new[] { TopViewController }.Where(c => c != null);

		public virtual void PushViewController(UIViewController viewController, bool animated)
		{
			var top = TopViewController;
			AddChildViewController(viewController);
			Replace(top, viewController, animated);
		}

		public virtual UIViewController PopViewController(bool animated)
		{
			var top = ChildViewControllers.Length > 1 ? TopViewController : null;
			top?.RemoveFromParentViewController();
			Replace(top, TopViewController, animated);
			return top;
		}

		public override void ShowViewController(UIViewController vc, NSObject sender) => PushViewController(vc, true);
	}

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
			Replace(popped.LastOrDefault(), TopViewController, animated);
			return popped;
		}
	}

	public partial class UINavigationController
	{
		public void SetViewControllers(UIViewController[] controllers, bool animated) => ViewControllers = controllers;
	}

	public partial class UINavigationController
	{
		public UINavigationController(System.IntPtr handle) : base(handle) { }
		public UINavigationController(Foundation.NSCoder coder) : base(coder) { }
	}

	public partial class UINavigationController
	{
		UINavigationBar navigationBar;

		public UINavigationBar NavigationBar => navigationBar ?? (navigationBar = new UINavigationBar(this));
	}

	public partial class UINavigationController
	{
		/// <summary>Pops every controller above the given one; returns those popped.</summary>
		public UIViewController[] PopToViewController(UIViewController viewController, bool animated)
		{
			var index = Array.IndexOf(ChildViewControllers, viewController);
			var popped = index < 0 ? new UIViewController[0] : ChildViewControllers.Skip(index + 1).ToArray();
			foreach (var c in popped) c.RemoveFromParentViewController();
			Replace(popped.LastOrDefault(), TopViewController, animated);
			return popped;
		}
	}

	public partial class UINavigationController
	{
		public UIViewController PopViewControllerAnimated(bool animated) => PopViewController(animated);
	}

	public partial class UINavigationBar : UIView
	{
		readonly UINavigationController controller;

		internal UINavigationBar(UINavigationController controller) { this.controller = controller; }

		public UIStringAttributes TitleTextAttributes { get; set; }

		/// <summary>The navigation item of the controller on top of the stack.</summary>
		public UINavigationItem TopItem => controller.TopViewController?.NavigationItem;
	}

	public partial class UINavigationBar
	{
		public UIBarStyle BarStyle { get; set; }
	}

	public partial class UINavigationItem : NSObject
	{
		public string Title { get; set; }
		public UIBarButtonItem LeftBarButtonItem { get; set; }
		public UIBarButtonItem RightBarButtonItem { get; set; }
	}

	public partial class UINavigationItem
	{
		public void SetLeftBarButtonItem(UIBarButtonItem item, bool animated) => LeftBarButtonItem = item;
	}

	public partial class UINavigationItem
	{
		/// <summary>
		/// Only the two Set methods below keep this array and RightBarButtonItem in step. Assigning
		/// either property directly leaves the other as it was, whereas UIKit treats the single
		/// right item as the first item of the array.
		/// </summary>
		public UIBarButtonItem[] RightBarButtonItems { get; set; }
		public bool HidesBackButton { get; set; }

		public void SetRightBarButtonItem(UIBarButtonItem item, bool animated)
		{
			RightBarButtonItem = item;
			RightBarButtonItems = item == null ? null : new[] { item };
		}

		public void SetRightBarButtonItems(UIBarButtonItem[] items, bool animated)
		{
			RightBarButtonItems = items;
			RightBarButtonItem = items != null && items.Length > 0 ? items[0] : null;
		}

		public void SetHidesBackButton(bool hides, bool animated) => HidesBackButton = hides;
	}

	public partial class UINavigationItem
	{
		public UINavigationItemLargeTitleDisplayMode LargeTitleDisplayMode { get; set; }
	}

	public partial class UINavigationItem
	{
		UIBarButtonItem[] leftBarButtonItems;

		/// <summary>The left buttons; the first one is LeftBarButtonItem.</summary>
		public UIBarButtonItem[] LeftBarButtonItems
		{
			// Once the array has been set, the getter returns it even if LeftBarButtonItem was
			// assigned afterwards. In UIKit, setting the single left item replaces the array.
			get { return leftBarButtonItems ?? (LeftBarButtonItem == null ? new UIBarButtonItem[0] : new[] { LeftBarButtonItem }); }
			set { leftBarButtonItems = value; LeftBarButtonItem = value?.FirstOrDefault(); }
		}

		/// <summary>The left buttons come beside the back button rather than in its place.</summary>
		public bool LeftItemsSupplementBackButton { get; set; }

		/// <summary>Whether a pushed screen's bar shows its back button.</summary>
		internal bool ShowsBackButton => !HidesBackButton && (LeftBarButtonItem == null || LeftItemsSupplementBackButton);
	}

	public partial class UINavigationItem
	{
		public UIView TitleView { get; set; }
	}

	public enum UINavigationItemLargeTitleDisplayMode
	{
		Automatic, Always, Never
	}

	public partial class UIBarButtonItem : UIBarItem
	{
		public UIBarButtonItem() { }
		public UIBarButtonItem(string title, UIBarButtonItemStyle style, EventHandler handler) { Title = title; Style = style; if (handler != null) Clicked += handler; }
		public UIBarButtonItem(UIBarButtonSystemItem systemItem, EventHandler handler) { SystemItem = systemItem; if (handler != null) Clicked += handler; }
		public UIBarButtonItem(UIView customView) { CustomView = customView; }

		public UIBarButtonItemStyle Style { get; set; }
		public UIBarButtonSystemItem SystemItem { get; }
		public UIView CustomView { get; set; }
		public event EventHandler Clicked;

		/// <summary>Raises Clicked, as a tap would.</summary>
		public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
	}

	public partial class UIBarButtonItem
	{
		public UIBarButtonItem(UIImage image, UIBarButtonItemStyle style, EventHandler handler) { Image = image; Style = style; if (handler != null) Clicked += handler; }
	}

	public partial class UIBarButtonItem
	{
		public nfloat Width { get; set; }
	}

	public partial class UIBarButtonItem
	{
		public UIBarButtonItem(UIBarButtonSystemItem systemItem) : this(systemItem, null) { }
	}

	public enum UIBarButtonItemStyle { Plain, Bordered, Done }

	public enum UIBarButtonSystemItem { Done, Cancel, Edit, Save, Add, FlexibleSpace, FixedSpace, Compose, Reply, Action, Organize, Bookmarks, Search, Refresh, Stop, Camera, Trash, Play, Pause, Rewind, FastForward, Undo, Redo }

	public partial class UIBarItem : NSObject
	{
		public virtual string Title { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual nint Tag { get; set; }
	}

	public partial class UIBarItem
	{
		public virtual UIImage Image { get; set; }
	}

	public enum UIBarStyle
	{
		Default,
		Black,
		BlackTranslucent = 2
	}

	public partial class UITabBarController : UIViewController
	{
		nint selectedIndex;

		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			set {
				var selected = SelectedViewController;
				foreach (var c in ChildViewControllers) c.RemoveFromParentViewController();
				foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c);
				Replace(selected, SelectedViewController, false);
			}
		}

		/// <summary>Selecting a tab on the screen: the tab shown leaves, the one selected comes.</summary>
		public nint SelectedIndex {
			get => selectedIndex;
			set { var selected = SelectedViewController; selectedIndex = value; Replace(selected, SelectedViewController, false); }
		}
		internal override IEnumerable<UIViewController> Showing => new[] { SelectedViewController }.Where(c => c != null);

		public UIViewController SelectedViewController {
			get => SelectedIndex >= 0 && SelectedIndex < ChildViewControllers.Length ? ChildViewControllers[(int)SelectedIndex] : null;
			set => SelectedIndex = System.Array.IndexOf(ChildViewControllers, value);
		}
	}

	public partial class UITabBarItem : UIBarItem
	{
		public string BadgeValue { get; set; }
	}

	public partial class UISplitViewController : UIViewController
	{
		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			// Unlike the navigation and tab bar setters in this stub, this one calls no Replace.
			// Controllers swapped in or out here therefore raise none of the appearance calls
			// UIKit gives a split view's shown children.
			set { foreach (var c in ChildViewControllers) c.RemoveFromParentViewController(); foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c); }
		}
		public UISplitViewControllerDisplayMode PreferredDisplayMode { get; set; }
		internal override IEnumerable<UIViewController> Showing => ChildViewControllers;
	}

	public enum UISplitViewControllerDisplayMode { Automatic, PrimaryHidden, AllVisible, PrimaryOverlay }

	public partial class UIToolbar : UIView
	{
		public UIToolbar() { }
		public UIToolbar(CGRect frame) : base(frame) { }
		public virtual UIBarButtonItem[] Items { get; set; }
		public void SetItems(UIBarButtonItem[] items, bool animated) => Items = items;
	}
}
