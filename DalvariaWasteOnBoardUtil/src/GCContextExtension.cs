using CoreGraphics;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Text drawing extensions for Core Graphics contexts.
    /// </summary>
    public static class GCContextExtension
    {
        #region Constants

        /// <summary>
        /// Vertical gap in points between drawn lines.
        /// </summary>
        private const float PaddingBetweenLines = 4.0f;
        /// <summary>
        /// Smallest font size used for drawn text.
        /// </summary>
        private const float MinTextSize = 8.0f;
        private const float DefaultFontSize = 16.0f;

        /// <summary>
        /// Font used by the overloads that take none.
        /// </summary>
        private const string DefaultFont = @"Arial";
        #endregion

        #region Methods

        public static void DrawMultiTextLines(this CoreGraphics.CGContext context, float x, float y, ICollection<string> lines)
        {
        }

        public static void DrawMultiTextLines(this CoreGraphics.CGContext context, float x, float y, ICollection<string> lines, string font, float fontSize)
        {
        }

        public static void DrawText(this CoreGraphics.CGContext context, float x, float y, string text)
        {
        }

        public static void DrawText(this CoreGraphics.CGContext context, float x, float y, string text, string font, float fontSize)
        {
        }
        #endregion
    }
}
