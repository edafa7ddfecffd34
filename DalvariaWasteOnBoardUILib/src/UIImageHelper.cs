/*
 * Holds only a log source name; no helper methods are defined here.
 */
using UIKit;
using Foundation;
using CoreGraphics;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.UILib
{
    public static class UIImageHelper
    {
        private const string LogSource = "ImageHelper";
    }
}
