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
    }
}
