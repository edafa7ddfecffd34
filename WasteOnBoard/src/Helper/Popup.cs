using System;
using System.Collections.Generic;
using UIKit;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// A full-screen popup that shows one screen's view at a time; panels laid over it (such as
    /// the submit panel) stay until removed.
    /// </summary>
    public class Popup : UIViewController
    {
        readonly List<UIView> _overlays = new List<UIView>();

        /// <summary>
        /// Shows the view in the popup and makes the popup visible.
        /// </summary>
        public void ShowView(UIView view)
        {
            View.AddSubview(view);
            View.Alpha = 1;
        }

        /// <summary>
        /// Lays a panel over the popup, presenting the popup first through show when it is not on screen.
        /// </summary>
        public void Add(Action<UIViewController> show, UIView view)
        {
            if (PresentingViewController == null)
                show(this);
            _overlays.Add(view);
            View.AddSubview(view);
        }

        /// <summary>
        /// Fades the laid-over panels in.
        /// </summary>
        public void Animate()
        {
            _overlays.ForEach(v => v.Alpha = 0);
            UIView.Animate(0.3, 0, UIViewAnimationOptions.CurveEaseInOut, () => _overlays.ForEach(v => v.Alpha = 1), null);
        }

        /// <summary>
        /// Removes the panels left over the popup.
        /// </summary>
        public void RemoveInformLeft()
        {
            _overlays.ForEach(v => v.RemoveFromSuperview());
            _overlays.Clear();
        }

        public void FadeOut()
        {
            UIView.Animate(0.3, 0, UIViewAnimationOptions.CurveEaseInOut, () => View.Alpha = 0, null);
        }

        public void Hide()
        {
            DismissViewController(true, null);
        }
    }

    /// <summary>
    /// A panel with one Submit button that runs OnCompleted.
    /// </summary>
    public class PopupSubmitController : UIViewController
    {
        public Action OnCompleted { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            var submit = new UIButton(UIButtonType.System);
            submit.SetTitle("Submit", UIControlState.Normal);
            submit.TouchUpInside += (s, e) => OnCompleted?.Invoke();
            View.AddSubview(submit);
        }
    }
}
