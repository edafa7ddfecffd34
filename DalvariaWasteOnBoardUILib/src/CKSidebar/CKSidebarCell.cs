using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  /// <summary>
  /// A sidebar button: a glow behind it, an icon and a two-line title. IsActive switches all three.
  /// </summary>
  public class CKSideBarCell : UITableViewCell
  {
    #region Constants

    public const string CellIdentifier = "sidebarcell";
    private const string GlowImage = "tabbar-glow.png";
    private const float Spacing = 6f;

    #endregion

    #region Private Variables

    private bool _isActive;

    #endregion

    #region Constructors
    
    /// <summary>
    /// Skips Setup, so all child views stay null. LayoutSubviews and IsActive check for that.
    /// </summary>
    public CKSideBarCell ()
    {
    }
    
    public CKSideBarCell (UITableViewCellStyle style, string reuseIdentifier)
      : base (style, reuseIdentifier)
    {
      Setup ();
    }

    public UIImageView IconView { get; set; }

    public UIImageView GlowView { get; set; }

    public UIImage SelectedImage { get; set; }

    public UIImage UnSelectedImage { get; set; }

    public UILabel TitleLabel { get; set; }

    #endregion
    #region Child Setup
    
    public void Setup ()
    {
      BackgroundColor = UIColor.Clear;
      SelectionStyle = UITableViewCellSelectionStyle.None;
      
      // Starts at alpha 0, so the glow is visible only when active or after SetIsGlowing(true).
      GlowView = new UIImageView (new CGRect(0, 0, CKSideBarController.CKSideBarWith, CKSideBarController.CKSideBarButtonHeight))
      { 
        Image = UIImage.FromFile(GlowImage)
        , Alpha = 0
      };
      AddSubview(GlowView);
      
      // UnSelectedImage is still null here because Setup runs from the constructor. Set IsActive
      // after assigning the images.
      IconView = new UIImageView (new CGRect (0
                                               , 0
                                               , CKSideBarController.CKSideBarImageEdgeLength
                                               , CKSideBarController.CKSideBarImageEdgeLength))
      { 
        Image = UnSelectedImage
        , ContentMode = UIViewContentMode.ScaleToFill
        , AutosizesSubviews = true
      };
      AddSubview(IconView);
      
      // With a minimum font size of 1, long titles can shrink almost without limit before wrapping
      // into two lines.
      TitleLabel = new UILabel (new CGRect (0, 0, 36, 13))
      {
        BackgroundColor = UIColor.Clear
        , Font = UIFont.SystemFontOfSize(10)
        , ShadowColor = UIColor.Gray
        , ShadowOffset = new CGSize (10, 10)
        , TextAlignment = UITextAlignment.Center
        , TextColor = UIColor.White
        , LineBreakMode = UILineBreakMode.WordWrap
        , Lines = 2
        , AdjustsFontSizeToFitWidth = true
        , MinimumFontSize = 1
      };
      AddSubview(TitleLabel);
    }
    
    public override void LayoutSubviews ()
    {
      base.LayoutSubviews ();
      
      if (GlowView != null) {
        // Icon edge length plus spacing plus title height: 28 + 6 + 13 = 47.
        var totalHeight = CKSideBarController.CKSideBarImageEdgeLength + Spacing + 13;
        
        if (GlowView.Superview != null) {
          // start with half the frame
          var frame = new CGRect (GlowView.Superview.Frame.Width / 2, GlowView.Superview.Frame.Height / 2, CKSideBarController.CKSideBarWith, CKSideBarController.CKSideBarButtonHeight);
          // move the origin to the center of the glow view by substracting off half of the width & height of the view
          frame.Offset (-frame.Width / 2, -frame.Height / 2);
          
          GlowView.Frame = frame;
        }
        // Rinse and repeat...
        if (IconView != null) {
          // IconView must already be in a view, since Superview is read without a check. For a
          // height of 84: X half the cell width minus 14, Y 42 - 23.5 = 18.5.
          var frame = new CGRect (IconView.Superview.Frame.Width / 2, IconView.Superview.Frame.Height / 2, CKSideBarController.CKSideBarImageEdgeLength, CKSideBarController.CKSideBarImageEdgeLength);
          frame.Offset (-frame.Width / 2, -totalHeight / 2);
          
          IconView.Frame = frame;
        }
        if (TitleLabel != null) {
          // Also relies on IconView and GlowView. For a height of 84 and a glow width of 84: width
          // 80, X half the cell width minus 40, Y 42 - 23.5 + 28 + 6 = 52.5.
          var frame = new CGRect (IconView.Superview.Frame.Width / 2, IconView.Superview.Frame.Height / 2, GlowView.Frame.Width - 4, 24);
          frame.Offset (-frame.Width / 2, (-totalHeight / 2) + CKSideBarController.CKSideBarImageEdgeLength + Spacing);
          TitleLabel.Frame = frame;
        }
      }
    }
    #endregion

    #region Public Methods
    
    public bool IsActive {
      set {
        _isActive = value;
        
        if (IconView != null)
          IconView.Image = value ? SelectedImage : UnSelectedImage;
        
        if (GlowView != null)
          GlowView.Alpha = value ? 1 : 0;

        if (TitleLabel != null)
          TitleLabel.TextColor = value ? UIColor.Red : UIColor.White;
      }
    }

    /// <summary>
    /// Changes only the glow; the icon and title colour stay as IsActive left them.
    /// </summary>
    public void SetIsGlowing (bool isGlowing)
    {
      if (GlowView != null)
        GlowView.Alpha = isGlowing ? 1 : 0;
    }

    #endregion
  }
}
