/*
 * Draws a badge: a filled rounded rectangle in the badge colour, with the text drawn in white
 * inside an inset of the bounds. The setters only store values and request a redraw. Draw reads
 * the stored values on each pass, so new settings take effect on the next display cycle.
 */
using Foundation;
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib.Badge
{
  public partial class BadgeView : UIView
  {
    string _text;
    UIFont _font;
    UIColor _textColor;
    UIColor _badgeColor;
    float? _cornerRadius;
    private bool _forceCircular;

    /// <summary>
    /// Each setter stores its value and calls SetNeedsDisplay, so the change shows on the next
    /// Draw. None of these properties can be read back.
    /// </summary>
    public string Text {
      set {
        _text = value;
        SetNeedsDisplay ();
      }
    }
    public UIFont Font {
      set {
        _font = value;
        SetNeedsDisplay ();
      }
    }
    public UIColor TextColor {
      set {
        _textColor = value;
        SetNeedsDisplay ();
      }
    }
    public UIColor BadgeColor {
      set {
        _badgeColor = value;
        SetNeedsDisplay ();
      }
    }
    public float? CornerRadius {
      set {
        _cornerRadius = value;
        SetNeedsDisplay ();
      }
    }
    public bool ForceCircular {
      set {
        _forceCircular = value;
        SetNeedsDisplay ();
      }
    }
    
    public BadgeView (CGRect frame) : base (frame)
    {
      Setup ();
    }
    
    public override void AwakeFromNib ()
    {
      Setup ();
    }
    
    /// <summary>
    /// Called from both the frame constructor and AwakeFromNib. Views made in code or loaded from a
    /// nib therefore get a clear background, and only the filled path is visible.
    /// </summary>
    internal void Setup ()
    {
      this.BackgroundColor = UIColor.Clear;
    }
    
    /// <summary>
    /// _badgeColor is dereferenced without a check, so BadgeColor must be set before the view first
    /// draws.
    /// </summary>
    public override void Draw (CGRect rect)
    {
      var cornerRadius = _forceCircular ? new float? ((float)(Frame.Height / 2)) : _cornerRadius;
      cornerRadius = (float)Frame.Height;
      // Had to remove the border to make it look "white"
      _badgeColor.SetColor ();
      
      // smoothing the edges thanks to the tocuhcode tutorial
      // on CGContextSetShouldAntialias and CGContextSetAllowsAntialiasing
      // http://developer.apple.com/iphone/prerelease/library/documentation/GraphicsImaging/Conceptual/drawingwithquartz2d/dq_text/dq_text.html#//apple_ref/doc/uid/TP30001066-CH206-SW2

      UIGraphics.GetCurrentContext ().AddPath (UIBezierPath.FromRoundedRect (this.Bounds, cornerRadius != null ? (float)cornerRadius : Frame.Height / 2).CGPath);
      this.ClipsToBounds = true;

      UIGraphics.GetCurrentContext ().DrawPath (CGPathDrawingMode.Fill);
      
      CGContextSetShouldAntialias (UIGraphics.GetCurrentContext (), true);
      CGContextSetAllowsAntialiasing (UIGraphics.GetCurrentContext (), true);

      // Draw text centered in the badge
      UIColor.White.SetColor ();
      var bounds = Bounds;
      // Negative amounts shrink the rect on every side: 70 by 40 bounds become 55 by 30 at (7.5,
      // 5).
      bounds.Inflate (-7.5f, -5f);

      _text.DrawString (bounds, _font, UILineBreakMode.WordWrap, UITextAlignment.Center);
    }
  }
}
