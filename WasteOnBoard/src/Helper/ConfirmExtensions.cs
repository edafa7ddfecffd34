using System;
using UIKit;

namespace WasteOnBoard
{
	public static class ConfirmExtensions
	{
		/// <summary>
		/// Asks the driver a yes/no question; answered gets the title of the button tapped.
		/// </summary>
		public static void Confirm(this UIView view, string title, string message, Action<string> answered)
		{
			var alert = UIAlertController.Create(title, message, UIAlertControllerStyle.Alert);
			foreach (var button in new[] { TextConstants.Label.Yes, TextConstants.Label.No })
			{
				var buttonTitle = button;
				alert.AddAction(UIAlertAction.Create(buttonTitle, UIAlertActionStyle.Default, action => answered(buttonTitle)));
			}
			AppDelegateCommon.SharedInstance.ShowAlert(alert);
		}
	}
}
