using UIKit;
using Dalvaria.WasteOnBoard.UILib.Badge;
using CoreGraphics;
using System.Collections.Generic;
using System.Linq;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  /// <summary>
  /// Badge variant of the sidebar cell. Setup creates its own BadgeView when none was given.
  /// </summary>
  public class CKBagdeSideBarCell : CKSideBarCell
  {
    private const float BadgeXPadding = 13;
    private const float BadgeYPadding = 50; // make it really high
    private const float BadgeLeftOffset = 10;
    private string _bagdeString;
    private float? _badgeCornerRadius;
    private UIColor _badgeColor;
    private bool _forceCircular;
    private List<UILabel> _labels;
    private UIColor _badgeTextColor = null;
    private BadgeView _badge;
    
    #region Setup and Teardown
    
    /// <summary>
    /// Skips both Setup methods, so the cell has no badge, glow, icon or title.
    /// </summary>
    public CKBagdeSideBarCell ()
    {
    }
    
    /// <summary>
    /// The base constructor runs CKSideBarCell.Setup first (glow, icon, title). This Setup hides
    /// rather than overrides it and then adds the badge above them.
    /// </summary>
    public CKBagdeSideBarCell (UITableViewCellStyle style, string reuseIdentifier)
      : base (style, reuseIdentifier)
    {
      Setup ();
    }
    
    #endregion
    
    public string BadgeString {
      set {
        _bagdeString = value;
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
    
    public UIColor BadgeTextColor {
      set { _badgeTextColor = value; }
    }

    public BadgeView Badge {
      set {
        if (_badge != null) {
          _badge.RemoveFromSuperview ();
        }
        _badge = value;
      }
    }
    public void Setup ()
    {
      // Records whether this call created the badge, since only a created badge gets the default
      // 70 point frame.
      var allocBagde = _badge == null;
      if (allocBagde)
        _badge = new BadgeView (CGRect.Empty) {ForceCircular=_forceCircular };
      
      // make sure the super never draws the background
      BackgroundColor = UIColor.Clear;
      AddSubview (_badge);

      if (allocBagde) {
        // Set after AddSubview, using the ContentView height at that moment.
        _badge.Frame = new CGRect(0,0, 70f, ContentView.Frame.Height);
      }
      _badge.BackgroundColor = UIColor.Clear;
    }
    
    public override void LayoutSubviews ()
    {
      base.LayoutSubviews ();
      if (_badge != null) {
        var origTextLabelFrame = TextLabel.Frame;
        var origDetailTextLabelFrame = DetailTextLabel.Frame;
        
        if (_labels == null)
          _labels = ResizeLabels.ToList();
        _labels.ForEach(label => label.Frame = new CGRect (label.Frame.X + BadgeXPadding, label.Frame.Y, label.Frame.Width - BadgeYPadding, label.Frame.Height));
        
        // restore frames
        _labels.ForEach(label => label.Frame = new CGRect (label.Frame.X - BadgeXPadding, label.Frame.Y, label.Frame.Width + BadgeYPadding, label.Frame.Height));

        var padding = 0;
        
        CGSize badgeSize = _badge.Frame.Size;
        
        CGRect textLabelFrame = origTextLabelFrame;
        // The badge ends up 5 points left of the text label (10 - 15) and 3 points below it.
        textLabelFrame.X += BadgeLeftOffset;
        
        // setup the badge's frame based on whether or not we show the detail text
        CGRect badgeFrame;
        if (DetailTextLabel.Text == null) {
          badgeFrame = new CGRect (new CGPoint(textLabelFrame.X, origTextLabelFrame.Y - padding), badgeSize);
        } else {
          badgeFrame = new CGRect (new CGPoint(textLabelFrame.X, origTextLabelFrame.Y), badgeSize);
        }
        badgeFrame.Y += 3;
        badgeFrame.X += -15;
        _badge.Frame = badgeFrame;
        
        var badgeFrameMaxY = badgeFrame.GetMaxY();
        
        if (DetailTextLabel.Text != null) {
          TextLabel.Frame = new CGRect (textLabelFrame.X + BadgeYPadding, textLabelFrame.Y, textLabelFrame.Width - BadgeLeftOffset - BadgeYPadding, textLabelFrame.Height);
          
          // Resize the label based on how much room the bagde is using
          if (0 < badgeSize.Width) {
            DetailTextLabel.Frame = new CGRect (badgeFrameMaxY, DetailTextLabel.Frame.Y, DetailTextLabel.Frame.Width - badgeFrameMaxY - padding, badgeSize.Height);
          } else {
            // Resize the label to take up the space that the BadgeView would take if a digit was added
            DetailTextLabel.Frame = new CGRect (badgeFrameMaxY, DetailTextLabel.Frame.Y, DetailTextLabel.Frame.Width - padding, badgeSize.Height);
          }
        }
        
        if (_forceCircular ) {
          // this shenanighans is due to the BadgeView happily resizing itself based on the
          // contents of the text label.  Because that should not happen in some
          // instances, in the LayoutSubviews we need to reset the frame base on the
          // new text.  It's ugly, but a quick fix to get it all
          // working.
          var fixedFrame = _badge.Frame;
          // Resets the width to 70, the same width Setup gives a new badge, whatever the height.
          fixedFrame.Width = 70;
          _badge.Frame = fixedFrame;
        }
      }
    }
  }
}
