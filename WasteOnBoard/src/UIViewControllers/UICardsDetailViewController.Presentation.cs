using System;
using System.Collections.Generic;
using System.ComponentModel;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard.UIViewControllers
{
    /// <summary>
    /// A card shown over another screen: it closes through its back button, which runs the
    /// completion callbacks, and can slide out.
    /// </summary>
    public partial class UICardsDetailViewController
    {
        readonly Dictionary<object, EventHandler<CancelEventArgs>> m_completionCallbacks = new Dictionary<object, EventHandler<CancelEventArgs>>();

        /// <summary>
        /// One callback per owner; a second one for the same owner takes the first's place.
        /// </summary>
        public void AddCompletionCallback(object owner, EventHandler<CancelEventArgs> callback)
        {
            m_completionCallbacks[owner] = callback;
        }

        /// <summary>
        /// Lays the card over the parent's view; its back button then runs the completion callbacks.
        /// </summary>
        public void Show(UIViewController parent)
        {
            parent.AddChildViewController(this);
            parent.View.AddSubview(View);
            BackPressed += (sender, e) =>
            {
                foreach (var callback in new List<EventHandler<CancelEventArgs>>(m_completionCallbacks.Values))
                    callback(this, e);
            };
        }

        /// <summary>
        /// Slides the card to the frame, then takes it away and runs completion.
        /// </summary>
        public void MoveOut(CGRect frame, double duration, Action completion)
        {
            UIView.Animate(duration, 0, UIViewAnimationOptions.CurveEaseInOut, () => View.Frame = frame, () =>
            {
                View.RemoveFromSuperview();
                RemoveFromParentViewController();
                completion?.Invoke();
            });
        }
    }
}
