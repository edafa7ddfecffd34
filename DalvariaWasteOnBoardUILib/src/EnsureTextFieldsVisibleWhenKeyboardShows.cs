/*
 * Keeps input fields visible when the keyboard appears by shrinking a container view and, if its
 * bottom is still hidden, sliding the container's superview up. When the keyboard hides, both
 * views are restored. The constructor subscribes to the keyboard will-show and will-hide
 * notifications and Dispose releases them, so each instance has to be disposed when its screen
 * goes away. The container is held weakly, and its frame from before the keyboard is kept between
 * the two notifications. KeyboardHelpers can pause this automatic handling with
 * DisableNotification and restore the view itself through MonitorView.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
    class EnsureTextFieldsVisibleWhenKeyboardShows : IDisposable
    {
        /// <summary>
        /// Points the superview is lifted beyond the exact overlap, so the container's bottom edge
        /// does not sit flush against the keyboard.
        /// </summary>
        private const int ExtraScrollUpDistance = 20;

        public EnsureTextFieldsVisibleWhenKeyboardShows (UIView movableContainerView)
        {
            // A null container falls back to the root view of the key window's root controller, so
            // a key window must exist when the object is constructed.
            if(movableContainerView == null)
            {
                //Use self.view:
                UIApplication mApp = UIApplication.SharedApplication;
                MovableContainerView = new WeakReference<UIView>(mApp.KeyWindow.RootViewController.View);
            }
            else
            {
                // Held weakly so this helper does not keep a dismissed screen alive; the handlers
                // do nothing once the view is gone.
                MovableContainerView = new WeakReference<UIView>(movableContainerView);
            }
            this.m_keyboardUpObserver = NSNotificationCenter.DefaultCenter.AddObserver( UIKeyboard.WillShowNotification, KeyboardUpNotification );
            this.m_keyboardHideObserver = NSNotificationCenter.DefaultCenter.AddObserver( UIKeyboard.WillHideNotification, KeyboardHideNotification );
            this.m_disposed = false;
        }

        private readonly NSObject m_keyboardUpObserver;
        private readonly NSObject m_keyboardHideObserver;
        private bool m_disposed;
        /// <summary>
        /// Captured on the first show and cleared on hide. Repeated show notifications, such as a
        /// change in keyboard size, therefore always shrink from the original frame instead of
        /// compounding.
        /// </summary>
        private CGRect? m_originalFrame;

        #region IDisposable implementation

        /// <summary>
        /// May be called more than once; only the first call disposes the observer tokens, which
        /// stops further keyboard callbacks.
        /// </summary>
        public void Dispose ()
        {
            if (!this.m_disposed)
            {
                this.m_disposed = true;

                if (this.m_keyboardUpObserver != null)
                {
                    this.m_keyboardUpObserver.Dispose ();
                }
                if (this.m_keyboardHideObserver != null)
                {
                    this.m_keyboardHideObserver.Dispose ();
                }
            }
        }
        #endregion

        public WeakReference<UIView> MovableContainerView {get; private set;}

        /// <summary>
        /// Set by KeyboardHelpers.EnsureTextFieldVisible: while true, keyboard changes leave the view where it is.
        /// </summary>
        public bool DisableNotification { get; set; }

        /// <summary>
        /// Told by KeyboardHelpers of every keyboard change: when the keyboard goes down the view is put back.
        /// </summary>
        public void MonitorView (WeakReference<UIView> movableContainerView, bool keyboardUp)
        {
            UIView view;
            // Only a keyboard-down report, with notifications enabled and a view that is still
            // alive, triggers the reset.
            if (!DisableNotification && !keyboardUp && movableContainerView != null && movableContainerView.TryGetTarget (out view))
                ResetTheView (view);
        }

        protected void KeyboardHideNotification (NSNotification notification)
        {
            if (DisableNotification)
                return;
            UIView view;
            if((MovableContainerView != null) && MovableContainerView.TryGetTarget(out view))
            {
                // Puts back the exact pre-keyboard frame before any negative Y on the container or
                // its superview is reset.
                if (m_originalFrame.HasValue)
                {
                    view.Frame = m_originalFrame.Value;
                    m_originalFrame = null;
                }
                ResetTheView( view );
                ResetTheView( view.Superview );
            }
        }

        protected void KeyboardUpNotification (NSNotification notification)
        {
            if (DisableNotification)
                return;
            // this will be called before the screen moves
            NSDictionary userInfo = notification.UserInfo;
            var keyboardEndFrame = userInfo.ObjectForKey( UIKeyboard.FrameEndUserInfoKey ) as NSValue;
            var animationDuration = userInfo.ObjectForKey( UIKeyboard.AnimationDurationUserInfoKey ) as NSNumber;
            var animationCurve = (UIViewAnimationCurve)(userInfo.ObjectForKey( UIKeyboard.AnimationCurveUserInfoKey ) as NSNumber).Int32Value;
            CGRect keyboardFrame = keyboardEndFrame.CGRectValue;

            UIView view;
            if((MovableContainerView != null) && MovableContainerView.TryGetTarget(out view))
            {
                if (!m_originalFrame.HasValue)
                    m_originalFrame = view.Frame;
                CGSize avSize = m_originalFrame.Value.Size; 	// m_container's view available height in its superview
                CGRect newFrame = m_originalFrame.Value; 
                // Only the height shrinks, by the keyboard height. For example, a frame 700 points
                // tall with a 300-point keyboard becomes 400 points tall at the same origin.
                newFrame.Size = new CGSize(avSize.Width, avSize.Height - keyboardFrame.Height);
                UIView container = view; //<- need to copy this locally, can't access 'me.' in the lambda expression

                // Without a superview the frame is left unchanged, although the original frame has
                // already been captured.
                if (container.Superview != null)
                    UIView.Animate
                    (
                        animationDuration.DoubleValue,
                        0.0,
                        (UIViewAnimationOptions)animationCurve,
                        () => container.Frame = newFrame,
                        () =>
                        {
                            var superView = container.Superview;
                            var superViewFrame = superView.Frame;
                            // The container's bottom in the grandparent's coordinates: its bottom
                            // within the superview plus the superview's own Y offset.
                            var contentViewClientBottom = container.Frame.Bottom + superViewFrame.Y;
                            var visibleHeight = superView.Superview.Frame.Height;

                            // Example: a bottom of 650 and a visible height of 600 give 650 - 600
                            // + 20 = 70, so the superview moves to Y -70. A result of zero or less
                            // leaves it where it is.
                            var diffY = contentViewClientBottom - visibleHeight+ ExtraScrollUpDistance;

                            if (diffY > 0) 
                                superView.Frame = new CGRect( 0, -diffY, superViewFrame.Width, superViewFrame.Height);
                        }
                    );
            } 
        }

        /// <summary>
        /// Slides a view back to origin (0, 0) over 0.4 seconds and keeps its size; X is reset to 0
        /// as well. Views whose Y is zero or positive are left alone.
        /// </summary>
        private void ResetTheView(UIView view)
        {
            if (view != null && view.Frame.Y < 0)
            {
                UIView container = view;
                UIView.BeginAnimations (null);
                UIView.SetAnimationDuration (0.4);
                container.Frame = new CGRect (0, 0, view.Frame.Width, view.Frame.Height);
                UIView.CommitAnimations ();
            }
        }
    }
}
