/*
 * Static helpers that forward the C-style antialiasing calls to the CGContext instance methods
 * SetShouldAntialias and SetAllowsAntialiasing.
 */
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib.Badge
{
  public partial class BadgeView
  {
    static void CGContextSetShouldAntialias (CGContext context, bool shouldAntialias)
    {
      context.SetShouldAntialias (shouldAntialias);
    }

    static void CGContextSetAllowsAntialiasing (CGContext context, bool allowsAntialiasing)
    {
      context.SetAllowsAntialiasing (allowsAntialiasing);
    }
  }
}
