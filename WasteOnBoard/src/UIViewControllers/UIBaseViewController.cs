using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.UIViewControllers
{
	/// <summary>
	/// Where a screen's navigation bar button sits.
	/// </summary>
	public enum ButtonLocations
	{
		LeftButton,
		RightButton
	}

	/// <summary>
	/// The base of the card screens: the layout the screen is shown in, its navigation bar buttons and
	/// the navigation controller it is shown in.
	/// </summary>
	public class UIBaseViewController : UIViewController
	{
		public const string Portrait = "Portrait";
		public const string Landscape = "Landscape";

		protected UIBaseViewController(IntPtr handle) : base(handle) { }

		protected UIBaseViewController(string nibName, NSBundle bundle) : base(nibName, bundle) { }

		public UIBaseViewController() { }

		/// <summary>
		/// Landscape when the screen is wider than high, else portrait.
		/// </summary>
		protected string Layout
		{
			get
			{
				var bounds = UIScreen.MainScreen.Bounds;
				return bounds.Width > bounds.Height ? Landscape : Portrait;
			}
		}

		protected UINavigationController TopViewController
		{
			get { return NavigationController; }
		}

		protected void insertButton(UIBarButtonItem button, ButtonLocations location = ButtonLocations.RightButton)
		{
			if (location == ButtonLocations.LeftButton)
				NavigationItem.LeftBarButtonItem = button;
			else
				NavigationItem.RightBarButtonItem = button;
		}

		protected UIBarButtonItem getButton(ButtonLocations location)
		{
			return location == ButtonLocations.LeftButton ? NavigationItem.LeftBarButtonItem : NavigationItem.RightBarButtonItem;
		}
	}

	/// <summary>
	/// Captions of the card screens' dialog groups.
	/// </summary>
	internal static class GrouptingConstants
	{
		public const string Empty = "";

		public static string MyTitle
		{
			get { return Resources.GetString(Resources.Ids.Common.Details); }
		}
	}

	/// <summary>
	/// Colours and sizes the card screens share.
	/// </summary>
	internal static partial class UiConstants
	{
		public static UIColor GrayColor
		{
			get { return UIColor.LightGray; }
		}
	}

	/// <summary>
	/// A dialog section whose header is a view above its text rows.
	/// </summary>
	public class HeaderAndTextSection : MonoTouch.Dialog.Section
	{
		public HeaderAndTextSection(string caption) : base(caption) { }
	}

	/// <summary>
	/// The plain back of a card, shown as the header of a card's dialog.
	/// </summary>
	public class PicCardBackView : UIView
	{
	}
}
