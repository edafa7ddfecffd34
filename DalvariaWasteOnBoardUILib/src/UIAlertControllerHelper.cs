using System;
using System.Collections.Generic;
using System.Timers;
using CoreGraphics;
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.UILib
{
    public static class UIAlertControllerHelper
    {
        /// <summary>
        /// The second overload accepts up to this many buttons; exactly 9 is allowed.
        /// </summary>
        private const int MaxActionButtons = 9;
        /// <summary>
        /// Show an alert message.
        /// </summary>
        /// <param name="title">Alert Title</param>
        /// <param name="msg">Alert message.</param>
        /// <param name="vc">Present on this UIViewController.</param>
        /// <param name="obj">UIView of this object popup from in an iPad UIPopoverController.</param>
        /// <param name="style">Show alert as an Action Sheet or an Alert Dialog.</param>
        /// <param name="closingTimeout">Timeout for auto dimiss the alert controller and persent result. If value tiemout is zero the alert will not auto dismiss.</param>
        public static void ShowAlert(string title, string msg, UIViewController vc, NSObject obj, UIAlertControllerStyle style, double closingTimeout = 0)
        {
            // title and msg must be non-blank and vc non-null. These checks run on the calling
            // thread.
            if (String.IsNullOrWhiteSpace(title)) throw new ArgumentException("title");
            if (String.IsNullOrWhiteSpace(msg)) throw new ArgumentException("msg");
            if (vc == null) throw new ArgumentNullException("vc");

            StringHelper.SafeInvoke (vc.InvokeOnMainThread, InvokeToDisplayAlert);

            void InvokeToDisplayAlert ()
            {
                // The title is kept in UIAlertStrongReferences while the alert is up. Only the
                // auto-dismiss path removes it.
                UIAlertStrongReferences.Add(title);

                var alert = UIAlertController.Create(title, msg, style);

                // Action sheets shown as popovers need an anchor, and the anchor is chosen from
                // obj's type.
                if (style == UIAlertControllerStyle.ActionSheet)//ipad
                {
                    // UIButton is checked before UIView because a button is also a UIView.
                    if (obj is UIButton) //button as target
                    {
                        UIButton button = (UIButton)obj;
                        // The button frame is in its superview's coordinates, so the superview is
                        // the source view.
                        alert.PopoverPresentationController.SourceView = button.Superview;
                        var cgRect = new CGRect(button.Frame.X, button.Frame.Y, button.Frame.Width, button.Frame.Height);
                        alert.PopoverPresentationController.SourceRect = cgRect;
                    }
                    else if (obj is UIBarButtonItem) //BarButtonItem as target
                        alert.PopoverPresentationController.BarButtonItem = (UIBarButtonItem)obj;
                    else if (obj is UIView) // UIView as target
                        alert.PopoverPresentationController.SourceView = (UIView)obj;
                    else if (obj is UISegmentedControl)
                    {
                        var segment = (UISegmentedControl)obj;
                        alert.PopoverPresentationController.SourceView = segment.Superview;
                        var cgRect = new CGRect(segment.Frame.X, 0, segment.Frame.Width, segment.Frame.Height);
                        alert.PopoverPresentationController.SourceRect = cgRect;
                    }
                }

                vc.PresentViewController(alert, true, null);

                // Zero or negative means the alert never dismisses itself.
                if (closingTimeout > 0)
                {
                    // Seconds are converted to milliseconds; for example, 2.5 gives 2500. Elapsed
                    // runs off the main thread, so the dismiss is marshalled back.
                    System.Timers.Timer timer = new System.Timers.Timer(closingTimeout * 1000);
                    timer.Elapsed += delegate
                    {
                        // Stopped first, so the auto-resetting timer can't fire a second time.
                        timer.Stop();
                        timer.Dispose();
                        timer = null;
                        vc.InvokeOnMainThread(() => alert.DismissViewController(true, null));
                        UIAlertStrongReferences.Remove(title);

                    };
                    timer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Show an alert message.
        /// </summary>
        /// <returns>The show alert.</returns>
        /// <param name="title">Alert title.</param>
        /// <param name="msg">Alert message.</param>
        /// <param name="vc">Present this UIViewController.</param>
        /// <param name="obj">UIView of this object popup from in an iPad UIPopoverController.</param>
        /// <param name="buttons">AlertButton List of buttons that can be displayed on the alert as well as a tag and displayTag</param>
        /// <param name="callback">Callback.</param>
        /// <param name="style">Show alert as an action sheet or an alert dialog.</param>
        /// <param name="type">Identify with an enum the possible use of this alert.</param>
        /// <param name="closingTimeout">Timeout for auto dimisss the alert controller and persent result.</param>
        public static void ShowAlert(string title, string msg, UIViewController vc, NSObject obj, List<AlertButton> buttons, Action<AlertButton> callback, UIAlertControllerStyle style, AlertType type, double closingTimeout = 0)
        {
            if (String.IsNullOrWhiteSpace(title)) throw new ArgumentException("title");
            if (String.IsNullOrWhiteSpace(msg)) throw new ArgumentException("msg");
            if (vc == null) throw new ArgumentNullException("vc");
            if (buttons == null) throw new ArgumentNullException("buttons");
            // More than MaxActionButtons throws; an empty list is accepted.
            if (buttons.Count > MaxActionButtons) throw new ArgumentException("buttons", "More than 9 buttons");

            StringHelper.SafeInvoke(() =>vc.InvokeOnMainThread(InvokeToDisplayAlert));

            void InvokeToDisplayAlert ()
            {
                // Keyed by type, so two alerts of the same type share one entry.
                UIAlertStrongReferences.Add(type);

                var alert = UIAlertController.Create(title, msg, style);

                if (obj != null)
                {
                    if (style == UIAlertControllerStyle.ActionSheet) //ipad
                    {
                        if (obj is UIButton button) //button as target
                        {
                            alert.PopoverPresentationController.SourceView = button.Superview;
                            var cgRect = new CGRect(button.Frame.X, button.Frame.Y, button.Frame.Width, button.Frame.Height);
                            alert.PopoverPresentationController.SourceRect = cgRect;
                        }
                        else if (obj is UIBarButtonItem buttonItem) //BarButtonItem as target
                        {
                            alert.PopoverPresentationController.BarButtonItem = buttonItem;
                        }
                        else if (obj is UIView view)
                        {
                            alert.PopoverPresentationController.SourceView = view;
                        }
                        else if(obj is UISegmentedControl segment)
                        {
                            alert.PopoverPresentationController.SourceView = segment.Superview;
                            var cgRect = new CGRect(segment.Frame.X, 0, segment.Frame.Width, segment.Frame.Height);
                            alert.PopoverPresentationController.SourceRect = cgRect;
                        } 
                    }
                }
                else if (alert.PopoverPresentationController != null)
                {
                    // With no anchor object, the popover is anchored to vc's view with an empty
                    // rect.
                    alert.PopoverPresentationController.SourceView = vc.View;
                    alert.PopoverPresentationController.SourceRect = CGRect.Empty;
                }

                foreach (AlertButton button in buttons)
                {
                    // Each action passes its own AlertButton to the callback, which must be
                    // non-null by the time a button is tapped.
                    UIAlertAction alertButton = UIAlertAction.Create(button.Title, (UIAlertActionStyle)button.ActionStyle, delegate (UIAlertAction action) { callback(button); });
                    // A null ImageName fails the pattern, so no icon is set.
                    if (button.ImageName is string imageName) alertButton.SetValueForKey(UIImage.FromFile(imageName), new NSString("image"));
                    // The icon and title colour are set by key-value coding on the action.
                    alertButton.SetValueForKey(UIColor.Black, new NSString("titleTextColor"));
                    alert.AddAction(alertButton);
                }

                vc.PresentViewController(alert, true, null);

                if (closingTimeout > 0)
                {
                    System.Timers.Timer timer = new System.Timers.Timer(closingTimeout * 1000);

                    timer.Elapsed += delegate
                    {
                        timer.Stop();
                        timer.Dispose();
                        timer = null;
                        UIAlertStrongReferences.Remove(type);
                        // Begin-invoke queues the dismiss without blocking the timer thread.
                        vc.BeginInvokeOnMainThread(() => alert.DismissViewController(true, null));
                    };

                    timer.Enabled = true;
                }
            }
        }
    }
}
