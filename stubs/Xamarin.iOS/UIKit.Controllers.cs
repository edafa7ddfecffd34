// Stand-in for Xamarin.iOS: UIKit's view controller: it makes its view on first access (LoadView, then ViewDidLoad), keeps its
// children, presents and dismisses controllers (presenting prints one line) and raises the appearance calls. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIViewController : UIResponder
	{
		UIView view;

		public UIViewController() { }
		public UIViewController(string nibName, NSBundle bundle) { NibName = nibName; NibBundle = bundle; }

		public string NibName { get; }
		public NSBundle NibBundle { get; }
		public virtual string Title { get; set; }
		public bool IsViewLoaded => view != null;
		/// <summary>Makes the view now, as its first access would.</summary>
		public void LoadViewIfNeeded() { var _ = View; }

		/// <summary>The view a storyboard scene gives the controller, loaded on the controller's first access of View.</summary>
		internal UIView SceneView;

		/// <summary>Made on first access: the scene's view or LoadView, then ViewDidLoad.</summary>
		public virtual UIView View {
			get {
				if (view == null) {
					if (SceneView != null) view = SceneView;
					else LoadView();
					if (view == null) view = new UIView(UIScreen.MainScreen.Bounds);
					view.Controller = this;
					ViewDidLoad();
				}
				return view;
			}
			set { view = value; if (value != null) value.Controller = this; }
		}

		public virtual void LoadView()
		{
			bool loaded = false;
			LoadViewFromNib(ref loaded);
			if (!loaded) view = new UIView(UIScreen.MainScreen.Bounds);
		}

		partial void LoadViewFromNib(ref bool loaded);
		public virtual void ViewDidLoad() { }
		public virtual void ViewWillAppear(bool animated) { }
		public virtual void ViewDidAppear(bool animated) { }
		public virtual void ViewWillDisappear(bool animated) { }
		public virtual void ViewDidDisappear(bool animated) { }
		public virtual void DidReceiveMemoryWarning() { }

		public UIViewController PresentedViewController { get; internal set; }
		UIViewController presenting;
		/// <summary>As on iOS: the controller that presented this one, else the one that presented its nearest presented
		/// ancestor (the navigation controller a page is in), whose dismissal this controller's DismissViewController asks for.</summary>
		public UIViewController PresentingViewController { get => presenting ?? ParentViewController?.PresentingViewController; internal set => presenting = value; }
		/// <summary>The popover this controller is the content of, while it shows.</summary>
		internal UIPopoverController Popover;

		/// <summary>Keeps the presented controller and prints one line with its type and title.</summary>
		public virtual void PresentViewController(UIViewController controller, bool animated, Action completionHandler)
		{
			PresentedViewController = controller;
			controller.PresentingViewController = this;
			var _ = controller.View;
			Console.WriteLine("[present] " + Describe(controller));
			Swap(null, controller, animated);
			completionHandler?.Invoke();
		}

		/// <summary>As iOS: dismisses what this controller or the nearest of its parents presented, else the one of them presented.</summary>
		public virtual void DismissViewController(bool animated, Action completionHandler)
		{
			UIViewController target = null;
			for (var c = this; c != null && target == null; c = c.ParentViewController)
				target = c.PresentedViewController != null ? c : c.PresentingViewController;
			var dismissed = target?.PresentedViewController;
			if (dismissed?.Popover != null) dismissed.Popover.Dismiss(animated);
			else if (dismissed != null) {
				// the window's root it covered comes back
				var covered = target == UIApplication.SharedApplication.KeyWindow?.ShownRoot ? target : null;
				dismissed.WillAppear(false, animated);
				covered?.WillAppear(true, animated);
				dismissed.PresentingViewController = null;
				target.PresentedViewController = null;
				dismissed.DidAppear(false, animated);
				covered?.DidAppear(true, animated);
			}
			completionHandler?.Invoke();
		}

		internal static string Describe(UIViewController controller) =>
			controller == null ? "(none)" : controller.GetType().FullName + (string.IsNullOrEmpty(controller.Title) ? "" : " \"" + controller.Title + "\"");
	}

	/// <summary>
	/// The appearance calls, as iOS makes them: a controller coming on the screen gets ViewWillAppear, then ViewDidAppear,
	/// one leaving ViewWillDisappear, then ViewDidDisappear, once each; a container passes them on to the controllers it shows.
	/// </summary>
	public partial class UIViewController
	{
		enum Appearance { Gone, Coming, Shown, Going }
		Appearance appearance;

		/// <summary>On the screen: from its ViewWillAppear until its ViewWillDisappear.</summary>
		internal bool OnScreen => appearance == Appearance.Coming || appearance == Appearance.Shown;

		/// <summary>The controllers whose views this one shows (a navigation controller's top one, say).</summary>
		internal virtual IEnumerable<UIViewController> Showing => new UIViewController[0];

		/// <summary>ViewWillAppear (coming) or ViewWillDisappear, on this controller and then on those it shows.</summary>
		internal void WillAppear(bool coming, bool animated)
		{
			if (OnScreen == coming) return;
			// the view is made first (a container's ViewDidLoad may fill it)
			var _ = coming ? View : null;
			appearance = coming ? Appearance.Coming : Appearance.Going;
			if (coming) ViewWillAppear(animated); else ViewWillDisappear(animated);
			foreach (var shown in Showing.ToArray()) shown.WillAppear(coming, animated);
		}

		/// <summary>ViewDidAppear (coming) or ViewDidDisappear, after WillAppear.</summary>
		internal void DidAppear(bool coming, bool animated)
		{
			if (appearance != (coming ? Appearance.Coming : Appearance.Going)) return;
			appearance = coming ? Appearance.Shown : Appearance.Gone;
			if (coming) ViewDidAppear(animated); else ViewDidDisappear(animated);
			foreach (var shown in Showing.ToArray()) shown.DidAppear(coming, animated);
		}

		/// <summary>While this container is on the screen, one controller it shows leaves and another comes, in iOS's order.</summary>
		internal void Replace(UIViewController leaving, UIViewController coming, bool animated)
		{
			if (OnScreen) Swap(leaving, coming, animated);
		}

		internal static void Swap(UIViewController leaving, UIViewController coming, bool animated)
		{
			if (leaving == coming) return;
			leaving?.WillAppear(false, animated);
			coming?.WillAppear(true, animated);
			leaving?.DidAppear(false, animated);
			coming?.DidAppear(true, animated);
		}
	}

	public partial class UIViewController
	{
		public UIViewController(NSCoder coder) { }
	}

	public partial class UIViewController
	{
		public UIViewController(IntPtr handle) { }
	}

	public partial class UIViewController
	{
		UITabBarItem tabBarItem;
		UINavigationItem navigationItem;

		public UITabBarItem TabBarItem { get => tabBarItem ?? (tabBarItem = new UITabBarItem()); set => tabBarItem = value; }
		public UINavigationItem NavigationItem => navigationItem ?? (navigationItem = new UINavigationItem());
	}

	public partial class UIViewController
	{
		public bool ModalInPopover { get; set; }
		public bool AutomaticallyAdjustsScrollViewInsets { get; set; } = true;
		public bool ExtendedLayoutIncludesOpaqueBars { get; set; }
	}

	public partial class UIViewController
	{
		public UIBarButtonItem[] ToolbarItems { get; set; }

		public void SetToolbarItems(UIBarButtonItem[] items, bool animated) => ToolbarItems = items;
	}

	public partial class UIViewController
	{
		/// <summary>Set by SetNeedsFocusUpdate: the focus is to be updated at the next chance.</summary>
		public bool NeedsFocusUpdate { get; private set; }

		public void SetNeedsFocusUpdate() => NeedsFocusUpdate = true;
	}

	public partial class UIViewController
	{
		public virtual UIModalPresentationStyle ModalPresentationStyle { get; set; }
	}

	public partial class UIViewController
	{
		public virtual void DidRotate(UIInterfaceOrientation fromInterfaceOrientation) { }
	}

	public partial class UIViewController
	{
		public void PresentModalViewController(UIViewController modalViewController, bool animated) =>
			PresentViewController(modalViewController, animated, null);
	}

	public partial class UIViewController
	{
		public CGSize PreferredContentSize { get; set; }

		public Task DismissViewControllerAsync(bool animated)
		{
			DismissViewController(animated, null);
			return Task.CompletedTask;
		}
	}

	public partial class UIViewController
	{
		public virtual void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration) { }
	}

	public partial class UIViewController
	{
		UIPopoverPresentationController popoverPresentationController;

		public UIModalTransitionStyle ModalTransitionStyle { get; set; }

		/// <summary>Made on first access, like the view; it keeps where the popover points.</summary>
		public UIPopoverPresentationController PopoverPresentationController =>
			popoverPresentationController ?? (popoverPresentationController = new UIPopoverPresentationController());
	}

	public partial class UIViewController
	{
		readonly List<UIViewController> children = new List<UIViewController>();

		public UIViewController ParentViewController { get; private set; }
		public UIViewController[] ChildViewControllers => children.ToArray();
		public UINavigationController NavigationController => this as UINavigationController ?? ParentViewController?.NavigationController;
		public UISplitViewController SplitViewController => ParentViewController as UISplitViewController ?? ParentViewController?.SplitViewController;
		public virtual UIRectEdge EdgesForExtendedLayout { get; set; } = UIRectEdge.All;

		public void Add(UIView view) => View.AddSubview(view);
		public virtual void ViewWillLayoutSubviews() { }
		public virtual void ViewDidUnload() { }

		public virtual void AddChildViewController(UIViewController childController)
		{
			childController.RemoveFromParentViewController();
			children.Add(childController);
			childController.ParentViewController = this;
		}

		public virtual void RemoveFromParentViewController()
		{
			ParentViewController?.children.Remove(this);
			ParentViewController = null;
		}

		/// <summary>Pushes on the navigation controller holding this one, else presents it.</summary>
		public virtual void ShowViewController(UIViewController vc, NSObject sender)
		{
			if (NavigationController != null && NavigationController != this) NavigationController.PushViewController(vc, true);
			else PresentViewController(vc, true, null);
		}

		public void DismissModalViewController(bool animated) => DismissViewController(animated, null);
	}

	public partial class UIViewController
	{
		public virtual void ViewDidLayoutSubviews() { }
	}

	public enum UIModalPresentationStyle
	{
		FullScreen = 0, PageSheet, FormSheet, CurrentContext, Custom, OverFullScreen, OverCurrentContext, Popover, None = -1
	}

	public enum UIModalTransitionStyle { CoverVertical, FlipHorizontal, CrossDissolve, PartialCurl }

	public partial class UIDocumentInteractionControllerDelegate : NSObject
	{
		/// <summary>The controller the preview is shown from; with none, no preview is shown.</summary>
		public virtual UIViewController ViewControllerForPreview(UIDocumentInteractionController controller) => null;
	}

	/// <summary>
	/// The document preview: the stand-in shows the file as one line on the console, its name, its size and the
	/// start of its text.
	/// </summary>
	public partial class UIDocumentInteractionController : NSObject
	{
		public static UIDocumentInteractionController FromUrl(Foundation.NSUrl url) => new UIDocumentInteractionController { Url = url };
		public Foundation.NSUrl Url { get; set; }
		public string Name { get; set; }
		public UIDocumentInteractionControllerDelegate Delegate { get; set; }

		/// <summary>Shows the preview from the delegate's controller; false when there is none or the file is not there.</summary>
		public bool PresentPreview(bool animated)
		{
			var path = Url?.Path;
			if (Delegate?.ViewControllerForPreview(this) == null || path == null || !System.IO.File.Exists(path)) return false;
			var text = System.IO.File.ReadAllText(path);
			DeviceConsole.Out.WriteLine("Preview {0} ({1} bytes): {2}", Name ?? System.IO.Path.GetFileName(path), new System.IO.FileInfo(path).Length,
				text.Length > 80 ? text.Substring(0, 80) + "..." : text);
			return true;
		}
	}
}
