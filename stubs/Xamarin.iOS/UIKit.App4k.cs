// Stands in for the UIKit members the job list, tip/fuel record and tip-site screens call (iOS SDK).
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UITableViewCell
	{
		public UIEdgeInsets SeparatorInset { get; set; }
	}

	public partial class UITextField
	{
		public static readonly NSString TextDidEndEditingNotification = new NSString("UITextFieldTextDidEndEditingNotification");

		public NSObject WeakDelegate { get; set; }
	}

	public static partial class UIKeyboard
	{
		/// <summary>The keyboard's end frame a keyboard notification carries, or an empty frame.</summary>
		public static CGRect FrameEndFromNotification(NSNotification notification)
		{
			var value = notification.UserInfo?[(NSObject)FrameEndUserInfoKey] as NSValue;
			return value == null ? CGRect.Empty : value.CGRectValue;
		}
	}

	public partial class UIScrollView
	{
		public UIEdgeInsets ScrollIndicatorInsets { get; set; }
	}

	public partial class UITableViewSource
	{
		public virtual UIView GetViewForHeader(UITableView tableView, nint section) => null;
		public virtual nfloat GetHeightForHeader(UITableView tableView, nint section) => -1;
	}

	public partial class UIPopoverController
	{
		public bool IsVisible => PopoverVisible;
	}
}
