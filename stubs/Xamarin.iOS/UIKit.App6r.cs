// Stand-in for Xamarin.iOS (UIKit): the tab bar controller the app delegates put their tabs in.
// It keeps its controllers and the selected one; nothing is drawn.
using System.Linq;

namespace UIKit
{
	public partial class UITabBarController : UIViewController
	{
		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			set { foreach (var c in ChildViewControllers) c.RemoveFromParentViewController(); foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c); }
		}

		public nint SelectedIndex { get; set; }

		public UIViewController SelectedViewController {
			get => SelectedIndex >= 0 && SelectedIndex < ChildViewControllers.Length ? ChildViewControllers[(int)SelectedIndex] : null;
			set => SelectedIndex = System.Array.IndexOf(ChildViewControllers, value);
		}
	}
}

namespace UIKit
{
	public enum UIModalPresentationStyle
	{
		FullScreen = 0, PageSheet, FormSheet, CurrentContext, Custom, OverFullScreen, OverCurrentContext, Popover, None = -1
	}

	public enum UINavigationItemLargeTitleDisplayMode
	{
		Automatic, Always, Never
	}

	public partial class UIViewController
	{
		public virtual UIModalPresentationStyle ModalPresentationStyle { get; set; }
	}

	public partial class UINavigationItem
	{
		public UINavigationItemLargeTitleDisplayMode LargeTitleDisplayMode { get; set; }
	}

	public partial class UINavigationController
	{
		public UINavigationController(System.IntPtr handle) : base(handle) { }
		public UINavigationController(Foundation.NSCoder coder) : base(coder) { }
	}

	public partial class UITableView
	{
		public bool AllowsSelection { get; set; } = true;
	}
}
