using UIKit;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Border helpers for text views, matching the text field defaults.
    /// </summary>
    public static class UITextViewHelper
    {
        private const float _defaultBorderWidth = 1.0f;
        private static readonly UIColor _defaultColor = UIColor.FromRGB(200, 203, 209);

        public static void DefaultBorder(this UITextView key)
        {
        }

        public static void Border(this UITextView key, float width , UIColor color)
        {
        }
    }
}
