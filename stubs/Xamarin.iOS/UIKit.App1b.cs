// Stand-in for Xamarin.iOS: the UIKit types and members the app's common delegate, job list, home and card
// screens call (002, part 1b). Nothing is drawn; properties keep what is set; controls raise their events
// through SendActionForControlEvents, as a touch would.
using System;
using Foundation;

namespace UIKit
{
	public partial class UIApplicationDelegate
	{
		public virtual void OnActivated(UIApplication application) { }
		public virtual void DidEnterBackground(UIApplication application) { }
		public virtual void WillTerminate(UIApplication application) { }
		public virtual void ReceivedLocalNotification(UIApplication application, UILocalNotification notification) { }
	}

	/// <summary>A notification scheduled on the device.</summary>
	public partial class UILocalNotification : NSObject
	{
	}

	/// <summary>A pull-to-refresh control; ValueChanged is raised through SendActionForControlEvents.</summary>
	public partial class UIRefreshControl : UIControl
	{
	}

	public partial class UIApplication
	{
		public static readonly NSString DidEnterBackgroundNotification = new NSString("UIApplicationDidEnterBackgroundNotification");
		public static readonly NSString WillEnterForegroundNotification = new NSString("UIApplicationWillEnterForegroundNotification");
	}

	public partial class UIBarItem
	{
		public virtual UIImage Image { get; set; }
	}

	public partial class UIBarButtonItem
	{
		public UIBarButtonItem(UIImage image, UIBarButtonItemStyle style, EventHandler handler) { Image = image; Style = style; if (handler != null) Clicked += handler; }
	}

	public partial class UIViewController
	{
		public bool ModalInPopover { get; set; }
		public bool AutomaticallyAdjustsScrollViewInsets { get; set; } = true;
		public bool ExtendedLayoutIncludesOpaqueBars { get; set; }
	}
}
