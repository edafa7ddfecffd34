/*
 * Manages keyboard focus and the monitors that react to the keyboard. The static constructor
 * subscribes once to the keyboard will-show and will-hide notifications. Each notification is
 * passed to every registered EnsureTextFieldsVisibleWhenKeyboardShows monitor and then recorded in
 * KeyboardIsUp. EnsureTextFieldVisible registers one monitor per container view and switches it on
 * or off.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class KeyboardHelpers
	{
		#region TextField

		/// <summary>
		/// A null source or target does nothing. The source always gives up focus first, forced
		/// with EndEditing when endEditing is set. The target takes focus only if it is shown, not
		/// fully transparent, interactive and enabled.
		/// </summary>
		public static void SetFieldToBecomeFirsResponser (UITextField source, UITextField target, bool endEditing = false)
		{
			if (source == null || target == null)
				return;
			
			if (endEditing)
				source.EndEditing (true);
			else			
				source.ResignFirstResponder ();
			
			if (target.Hidden == true || target.Alpha == 0 || target.UserInteractionEnabled == false || target.Enabled == false)
				return;

			target.BecomeFirstResponder ();
		}
		#endregion

		#region UI Keyboard helpers
		/// <summary>
		/// Created on the first registration; monitors are never removed.
		/// </summary>
		private static List<EnsureTextFieldsVisibleWhenKeyboardShows> _monitors;

		public static bool KeyboardIsUp { get; private set; }

		/// <summary>
		/// Monitors are told before KeyboardIsUp changes, so during MonitorView it still holds the
		/// old value.
		/// </summary>
		private static void KeyboardHideNotification (NSNotification notification)
		{
			Console.WriteLine ("#### KeyboardHideNotification");
			if (_monitors != null) {
				foreach (var m in _monitors) {
					m.MonitorView (m.MovableContainerView, false);
				}
			}

			KeyboardIsUp = false;
		}

		private static void KeyboardUpNotification (NSNotification notification)
		{
			Console.WriteLine ("#### KeyboardUpNotification");
			if (_monitors != null) {
				foreach (var m in _monitors) {
					m.MonitorView (m.MovableContainerView, true);
				}
			}

			KeyboardIsUp = true;
		}

		public static void EnsureTextFieldVisible (UIView movableContainerView, bool enable)
		{
			if (_monitors == null) {
				_monitors = new List<EnsureTextFieldsVisibleWhenKeyboardShows> ();
			}

			// MovableContainerView is a weak reference, so a monitor whose view has been collected
			// never matches.
			var monitor = _monitors.Find (m => m.MovableContainerView.TryGetTarget (out var view) && view == movableContainerView);
			if (monitor == null) {
				monitor = new EnsureTextFieldsVisibleWhenKeyboardShows (movableContainerView);
				_monitors.Add (monitor);
			}

			// DisableNotification is the inverse of enable, so passing false pauses a monitor
			// without removing it.
			monitor.DisableNotification = !enable;
		}
  
		/// <summary>
		/// The observers are added when the class is first used and are never removed.
		/// </summary>
		static KeyboardHelpers ()
		{
			NSNotificationCenter.DefaultCenter.AddObserver (UIKeyboard.WillHideNotification, notification => KeyboardHideNotification (notification));
			NSNotificationCenter.DefaultCenter.AddObserver (UIKeyboard.WillShowNotification, notification => KeyboardUpNotification (notification));
		}

		#endregion

		/// <summary>
		/// A tap anywhere on view asks each direct subview to resign first responder. Each call
		/// adds another recognizer.
		/// </summary>
		public static void AutoDismissKeyboard (UIView view)
		{
			// dismiss keyboards
			var hideKeyboard = new UITapGestureRecognizer (recognizer => {
				foreach (var subview in view.Subviews) {
					subview.ResignFirstResponder ();
				}
			});
			view.AddGestureRecognizer (hideKeyboard);
		}
	}
}
