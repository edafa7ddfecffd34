/*
 * Adds two constructors to MRCAlertView and a shared Cancel button text.
 */
using System;
using UIKit;

namespace WasteOnBoard.DORBENO
{
	public partial class MRCAlertView
	{
		/// <summary>
		/// Passes Yes and No as the button titles to another constructor.
		/// </summary>
		public MRCAlertView (string title, string message, Action onYes)
			: this (title, message, onYes, "Yes", "No")
		{
		}

		/// <summary>A yes/no question whose no runs onNo.</summary>
		public MRCAlertView (string title, string message, Action onYes, Action<MRCAlertView> onNo)
		{
			// No is added first with the cancel style and receives this view itself. Yes runs
			// onYes.
			_alert = UIAlertController.Create (title, message, UIAlertControllerStyle.Alert);
			_alert.AddAction (UIAlertAction.Create ("No", UIAlertActionStyle.Cancel, action => onNo (this)));
			_alert.AddAction (UIAlertAction.Create ("Yes", UIAlertActionStyle.Default, action => onYes ()));
		}
	}
}

namespace WasteOnBoard.UIViewControllers
{
	internal static partial class UiConstants
	{
		public const string CancelButtonText = "Cancel";
	}
}
