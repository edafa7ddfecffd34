using System;
using CoreGraphics;
using UIKit;
using BigTed;
using Dalvaria.WasteOnBoard.Model.DriversTeam;

namespace WasteOnBoard.DORBENO.Break
{
	// What the break screen asks of a driver's card: its width, its register entry and where the
	// driver accepts the break.
	public partial class DriverBreakCard
	{
		/// <summary>A card's width on the break screen, in points.</summary>
		public const int DimCardWidth = 250;

		/// <summary>The driver's entry in the break register, or null.</summary>
		public DriverBreak BreakResult { get; set; }

		public Uri UriAcceptDriver { get; set; }
	}

	public static class BreakBarButtonExtensions
	{
		public static void CreateCancelButton (this UIBarButtonItem item, int width)
		{
			item.Title = "Cancel";
			item.Width = width;
		}
	}
}

namespace WasteOnBoard.DORBENO
{
	/// <summary>
	/// A yes/no question; yes runs the given action.
	/// </summary>
	public partial class MRCAlertView
	{
		readonly UIAlertController _alert;

		public MRCAlertView (string title, string message, Action onYes, string yes, string no)
		{
			_alert = UIAlertController.Create (title, message, UIAlertControllerStyle.Alert);
			_alert.AddAction (UIAlertAction.Create (no, UIAlertActionStyle.Cancel, null));
			_alert.AddAction (UIAlertAction.Create (yes, UIAlertActionStyle.Default, action => onYes ()));
		}

		public void Show ()
		{
			AppDelegateCommon.SharedInstance.ShowAlert (_alert);
		}
	}
}

namespace WasteOnBoard.UIViewControllers
{
	internal static partial class UiConstants
	{
		/// <summary>Space on each side of a card in a card row.</summary>
		public const int CardCollectionSpacing = UICardsViewController.DefaultCardSpace / 2;

		public static readonly CGSize StandardButtonSize = new CGSize (100, 44);

		/// <summary>The progress overlay blocks the screen while it shows.</summary>
		public static readonly ProgressHUDOptions BtProgressHudOptions = new ProgressHUDOptions { MaskType = ProgressHUD.MaskType.Black };
	}
}
