// Stand-in for Xamarin.iOS: the UIKit members the DORBENO login screen calls (return-key
// handling, navigation bar, action sheets and popovers shown from a bar button). Nothing is
// drawn; properties keep what is set; showing or presenting prints one line.
using System;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public delegate bool UITextFieldCondition(UITextField textField);

	public partial class UITextField
	{
		/// <summary>Asked when the return key is tapped.</summary>
		public UITextFieldCondition ShouldReturn { get; set; }
	}

	public partial class UINavigationBar : UIView
	{
		readonly UINavigationController controller;

		internal UINavigationBar(UINavigationController controller) { this.controller = controller; }

		public UIStringAttributes TitleTextAttributes { get; set; }

		/// <summary>The navigation item of the controller on top of the stack.</summary>
		public UINavigationItem TopItem => controller.TopViewController?.NavigationItem;
	}

	public partial class UINavigationController
	{
		UINavigationBar navigationBar;

		public UINavigationBar NavigationBar => navigationBar ?? (navigationBar = new UINavigationBar(this));
	}

	public partial class UIStringAttributes
	{
		public UIColor BackgroundColor { get; set; }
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

	public partial class UIActionSheet
	{
		public UIActionSheet() { }

		public UIActionSheet(string title, NSObject del, string cancelTitle, string destroy, params string[] other)
		{
			Title = title;
			if (cancelTitle != null) CancelButtonIndex = Add(cancelTitle);
			if (destroy != null) Add(destroy);
			foreach (var b in other ?? new string[0]) Add(b);
		}

		public string ButtonTitle(nint index) => buttons[(int)index];

		public void ShowFrom(CGRect rect, UIView inView, bool animated) => ShowInView(inView);

		public void ShowFromBarButtonItem(UIBarButtonItem item, bool animated) => ShowInView(null);
	}

	public partial class UIPopoverControllerDelegate : NSObject
	{
	}

	public partial class UIPopoverController
	{
		public UIPopoverControllerDelegate Delegate { get; set; }

		public void PresentFromBarButtonItem(UIBarButtonItem item, UIPopoverArrowDirection arrowDirections, bool animated)
			=> PresentFromRect(CGRect.Empty, null, arrowDirections, animated);
	}
}
