using UIKit;

namespace Dalvaria.WasteOnBoard.Util
{
    public static class UITextFieldHelper
    {
        /// <summary>
        /// Default border width and color for text fields; the same values are used for text views.
        /// </summary>
        private static readonly float m_defaultBorderWidth = 1.0f;
        private static readonly UIColor m_defaultBorderColor = UIColor.FromRGB(200, 203, 209);

        public static void DefaultBorder(this UITextField key)
        {
        }

        public static void Border(this UITextField key, float width, UIColor color)
        {
        }
        
        
        public static void Padding(this UITextField key, int padding)
        {
        }
    }
}
