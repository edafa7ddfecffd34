using System.Reflection;
using UIKit;
using Foundation;

namespace WasteOnBoard
{
    static partial class TextLocalizer
    {
        static readonly Assembly _assembly = null;
        static string _currentLanguage;

        public static string CurrentLanguage
        {
            get { return _currentLanguage; }
        }

        public static void TranslateView (UIViewController viewController, params UIView[] subViews)
        {
            // Only the root view is translated; the extra subview list is not used.
            TranslateView (viewController.View);
        }

        /// <summary>
        /// Replaces the texts of the view's labels and button titles, and those of all its subviews,
        /// by their localised strings (a text is its own key).
        /// </summary>
        public static void TranslateView (UIView view)
        {
            if (view is UILabel label && label.Text != null)
                label.Text = Dalvaria.WasteOnBoard.Util.R.SouceGet (label.Text);
            if (view is UIButton button && button.Title (UIControlState.Normal) != null)
                button.SetTitle (Dalvaria.WasteOnBoard.Util.R.SouceGet (button.Title (UIControlState.Normal)), UIControlState.Normal);
            foreach (var subView in view.Subviews)
                TranslateView (subView);
        }
    }
}
