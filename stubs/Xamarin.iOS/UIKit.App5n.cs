// Stand-in for Xamarin.iOS: the UIKit and CoreGraphics members the older login screen and the
// home screen of the app (002) call. Nothing is drawn; properties keep what is set.
using System;
using CoreGraphics;

namespace UIKit
{
	public enum UITextFieldViewMode { Never, WhileEditing, UnlessEditing, Always }

	public partial class UITextField
	{
		public UITextFieldDelegate Delegate { get; set; }
		public virtual UITextFieldViewMode ClearButtonMode { get; set; }
	}

	public partial class UIView
	{
		static UIViewAnimationCurve animationCurve;

		/// <summary>Adds each view in turn, so each ends up above the ones before it.</summary>
		public void AddSubviews(params UIView[] views)
		{
			foreach (var view in views)
				AddSubview(view);
		}

		public static void SetAnimationCurve(UIViewAnimationCurve curve) => animationCurve = curve;
	}

	public partial class UINavigationController
	{
		public void SetViewControllers(UIViewController[] controllers, bool animated) => ViewControllers = controllers;
	}

	public partial class UINavigationItem
	{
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

	public partial class UIApplication
	{
		public bool StatusBarHidden { get; set; }

		public void SetStatusBarHidden(bool hidden, bool animated) => StatusBarHidden = hidden;
	}
}

namespace CoreGraphics
{
	public partial struct CGAffineTransform
	{
		public static CGAffineTransform MakeScale(nfloat sx, nfloat sy) => new CGAffineTransform(sx, 0, 0, sy, 0, 0);
	}
}
