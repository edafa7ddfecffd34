// Stands in for UIKit's keyboard notifications (UIKeyboard.DidShowNotification,
// UIKeyboard.Notifications.ObserveWillHide); nothing is drawn.
using System;
using Foundation;

namespace UIKit
{
	public static partial class UIKeyboard
	{
		public static readonly NSString DidShowNotification = new NSString("UIKeyboardDidShowNotification");

		public static partial class Notifications
		{
			/// <summary>Calls the handler, with the notification's object as sender, each time the keyboard is about to hide.</summary>
			public static NSObject ObserveWillHide(EventHandler<UIKeyboardEventArgs> handler)
			{
				return NSNotificationCenter.DefaultCenter.AddObserver(WillHideNotification, n => handler(n.Object, new UIKeyboardEventArgs(n)));
			}
		}
	}

	public partial class UIKeyboardEventArgs : EventArgs
	{
		public UIKeyboardEventArgs(NSNotification notification) { Notification = notification; }
		public NSNotification Notification { get; }
	}
}
