using System.Collections.Generic;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.Badge;
using CoreGraphics;
using Foundation;

namespace OBDEZA.Ports.Bagde
{
  public partial class BadgeTableCell : UITableViewCell
  {
    /// <summary>
    /// BadgeYPadding is applied to X positions and widths, never to Y. Labels are narrowed by 50,
    /// and the text label moves 50 right when detail text is shown.
    /// </summary>
    private const float BadgeXPadding = 13;
    private const float BadgeYPadding = 50; // make it really high
    private const float BadgeLeftOffset = 10;

    private string _bagdeString;
    private UIColor _badgeTextColor;
    private float? _badgeCornerRadius;
    private UIColor _badgeColor;
    private bool _forceCircular;

    #region Setup and Teardown
    
    /// <summary>
    /// Filled on the first layout only, so labels added to the cell later are never shifted.
    /// </summary>
    private List<UILabel> _labels;
    private BadgeView _badge;
  
    public BadgeTableCell (UITableViewCellStyle style, string reuseIdentifier)
      : base (style, reuseIdentifier)
    {
      Setup ();
    }

    public BadgeTableCell (UITableViewCellStyle style, string reuseIdentifier, BadgeView bagde)
      : base (style, reuseIdentifier)
    {
      _badge = bagde;
      Setup ();
    }
  
    #endregion

    public string BadgeString {
      set {
        _bagdeString = value;
      }
    }

    public UIColor BadgeTextColor {
      set {
        _badgeTextColor = value;
      }
    }
    
    public float? BadgeCornerRadius {
      set {
        _badgeCornerRadius = value;
      }
    }
    
    public UIColor BadgeColor {
      set {
        _badgeColor = value;
      }
    }

    public bool ForceCircular {
      set {
        _forceCircular = value;
      }
    }
    
    /// <summary>
    /// Yields only UILabels that are direct subviews of the cell, not labels nested inside
    /// ContentView.
    /// </summary>
    IEnumerable<UILabel> ResizeLabels {
      get {
        // workaround till https://bugzilla.xamarin.com/show_bug.cgi?id=5255 is fixed
        foreach (var view in Subviews) {
          var label = view as UILabel;
          if (label != null)
            yield return label;
        }
      }
    }

    /// <summary>
    /// Takes the previous badge off screen but does not add the new one to any view.
    /// </summary>
    public BadgeView Badge {
      set {
        if (_badge != null) {
          _badge.RemoveFromSuperview ();
        }
        _badge = value;
      }
    }

    public override void LayoutSubviews()
    {
      base.LayoutSubviews ();
      if (_badge != null) {
        var origTextLabelFrame = TextLabel.Frame;
        var origDetailTextLabelFrame = DetailTextLabel.Frame;
        if (_labels == null) {
          _labels = ResizeLabels.ToList ();
        }
        // Labels are shifted 13 right and narrowed by 50 only around the AddTextToBagde call; the
        // ForEach after it undoes exactly these amounts.
        _labels.ForEach (label => label.Frame = new CGRect (label.Frame.X + BadgeXPadding, label.Frame.Y, label.Frame.Width - BadgeYPadding, label.Frame.Height));
      
        // When this branch runs, the badge is removed from its superview but is still given a
        // frame below.
        if (!AddTextToBagde () && _badge != null) {
          _badge.RemoveFromSuperview ();
        }
        // restore frames
        _labels.ForEach (label => label.Frame = new CGRect (label.Frame.X - BadgeXPadding, label.Frame.Y, label.Frame.Width + BadgeYPadding, label.Frame.Height));

        // With padding 0, both branches below give the same Y.
        var padding = 0f;

        CGSize badgeSize = _badge.Frame.Size;
        
        CGRect textLabelFrame = origTextLabelFrame;

        // With a text label at X 15, Y 10, the badge lands at X 15 + 10 - 15 = 10 and Y 13.
        textLabelFrame.X += BadgeLeftOffset;
        
        // setup the badge's frame based on whether or not we show the detail text
        CGRect badgeFrame;
        if (DetailTextLabel.Text == null) {
          badgeFrame = new CGRect (new CGPoint (textLabelFrame.X, origTextLabelFrame.Y - padding), badgeSize);
        } else {
          badgeFrame = new CGRect (new CGPoint (textLabelFrame.X, origTextLabelFrame.Y), badgeSize);
        }
        badgeFrame.Y += 3;
        badgeFrame.X += -15;
        _badge.Frame = badgeFrame;

        var badgeFrameMaxY = badgeFrame.GetMaxY ();
        
        if (DetailTextLabel.Text != null) {
          // The text label's X becomes the original X + 60 and its width the original width - 60,
          // but only when detail text is shown.
          TextLabel.Frame = new CGRect (textLabelFrame.X + BadgeYPadding, textLabelFrame.Y, textLabelFrame.Width - BadgeLeftOffset - BadgeYPadding, textLabelFrame.Height);
          
          // Resize the label based on how much room the bagde is using
          if (0 < badgeSize.Width) {
            DetailTextLabel.Frame = new CGRect (badgeFrameMaxY, DetailTextLabel.Frame.Y, DetailTextLabel.Frame.Width - badgeFrameMaxY - padding, badgeSize.Height);
          } else {
            // Resize the label to take up the space that the BadgeView would take if a digit was added
            DetailTextLabel.Frame = new CGRect (badgeFrameMaxY, DetailTextLabel.Frame.Y, DetailTextLabel.Frame.Width - padding, badgeSize.Height);
          }
        }

        // Makes the frame square by setting its width to its height, for example 30 x 30.
        if (_forceCircular) {
          // this shenanighans is due to the BadgeView happily resizing itself based on the
          // contents of the text label.  Because that should not happen in some
          // instances, in the LayoutSubviews we need to reset the frame base on the
          // new text (from AddTextToBagde()).  It's ugly, but a quick fix to get it all
          // working.
          var circularFrame = _badge.Frame;
          circularFrame.Width = circularFrame.Height;
          _badge.Frame = circularFrame;
        }
      }
    }
  }
}
