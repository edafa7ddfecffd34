/*
 * Exposes two shared system colours, gray and light gray, each built from a MOMColor name through
 * MyColorManager on its first read and reused after that. The nested enum lists the colour names
 * used with the manager.
 */
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib
{
    public static class ColorUtils
    {
        private static UIColor _systemNormal = null;
        /// <summary>
        /// The colour is converted once; every later read returns the cached instance.
        /// </summary>
        public static UIColor SystemNormal => _systemNormal = _systemNormal ?? (_systemNormal = MyColorManager.FromHtmlColorCode(MOMColor.Gray));

        private static UIColor _systemDisabled = null;
        public static UIColor SystemDisabled => _systemDisabled = _systemDisabled ?? (_systemDisabled = MyColorManager.FromHtmlColorCode(MOMColor.LightGray));


        public enum MOMColor
        {
            Black,
            Blue,
            Green,
            Gray,
            LightBlue,
            LightGray,
            LightGreen,
            LightOrange,
            LightRed,
            Magnify,
            Red,
            Orange,
            Yellow,
            White

        }    
    }
}
