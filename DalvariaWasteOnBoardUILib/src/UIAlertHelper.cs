/*
 * Builds and shows alerts. ShowAlertView with an AlertViewModel uses an action sheet in the key
 * window for one to nine buttons and an alert view otherwise, running each button's ButtonClick
 * when that button is tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class UIAlertHelper
	{
		/// <summary>
		/// Largest number of buttons that still uses the action sheet.
		/// </summary>
		const int MaxActionButtons = 9;
		/// <summary>
		/// Shows at once, with only an OK button.
		/// </summary>
		public static void ShowAlertView(string title, string message) {
			new UIAlertView (title, message, null, "OK", null).Show ();
		}

		/// <summary>
		/// An alert with an OK button, for the caller to present.
		/// </summary>
		public static UIAlertController CreateAlert(string title, string message) {
			var alert = UIAlertController.Create (title, message, UIAlertControllerStyle.Alert);
			alert.AddAction (UIAlertAction.Create ("OK", UIAlertActionStyle.Default, null));
			return alert;
		}

		public static UIAlertController CreateAlert(string message) {
			return CreateAlert (null, message);
		}

		public static void ShowAlertView(AlertViewModel avm) {
			if (avm == null) {
				return;
			}

			if (avm.Buttons != null && avm.Buttons.Count > 0 && avm.Buttons.Count <= MaxActionButtons) {
				UIActionSheet actionSheet = new UIActionSheet ();
				actionSheet.Title = String.IsNullOrWhiteSpace(avm.Title) ? "" : avm.Title;
				// The message is added as a button too, at index 0, so action i sits at index i +
				// 1.
				actionSheet.Add (avm.Message);
				// Actions are sorted by Sequence, and btnActions follows the same order.
				var actions = avm.Buttons.OrderBy (aa => aa.Sequence).ToList();
				var btnActions = new List <Action>();
				foreach (var act in actions) {
					actionSheet.Add (act.Title);
					btnActions.Add(act.ButtonClick);
				}

				// A button whose Sequence is ButtonIndexCancel becomes the cancel button, at its
				// sorted position + 1. Otherwise an extra Cancel button with no action is added
				// after the actions. For example, with three actions they take indexes 1 to 3 and
				// Cancel takes 4.
				if (avm.Buttons.Any (a => a.Sequence == AlertViewModel.ButtonIndexCancel))
					actionSheet.CancelButtonIndex = actions.FindIndex (a => a.Sequence == AlertViewModel.ButtonIndexCancel) + 1;
							
				else 
				{
					actionSheet.Add ("Cancel");
					actionSheet.CancelButtonIndex = actions.Count + 1;
				}		
				actionSheet.Clicked += (sender, e) => 
				{ 
					if (e != null)
					{
						// Index 0 (the message) and the extra Cancel fall outside the list and run
						// nothing.
						var buttonIndex = (int)e.ButtonIndex - 1;
						if (buttonIndex >= 0 && buttonIndex < btnActions.Count)
							btnActions[buttonIndex]();
					}
				};
				actionSheet.ShowInView(UIApplication.SharedApplication.KeyWindow);
			} else {
				// In the alert fallback, each action is a button after OK, and runs when its button
				// is tapped.
				var alert = new UIAlertView (avm.Title, avm.Message, null, "OK", null);
				if(avm.Buttons != null && avm.Buttons.Any())
				{
					foreach(var a in avm.Buttons)
					{
						alert.AddButton (a.Title);
					}
					// OK is index 0 and runs nothing. The other buttons follow the model's order,
					// unsorted, and ButtonHandler skips null actions.
					alert.Clicked += (sender, e) => { if (e.ButtonIndex > 0) ButtonHandler (avm.Buttons[(int)e.ButtonIndex - 1].ButtonClick); };
				}
				alert.Show ();
			}
		}

		/// <summary>
		/// A null action is ignored.
		/// </summary>
		public static void ButtonHandler(Action ac)
		{ 
			if (ac != null)
				ac();
		}
	}
}
