using UIKit;
using Dalvaria.WasteOnBoard.UILib.Badge;
using CoreGraphics;

namespace OBDEZA.Ports.Bagde
{
  public partial class BadgeTableCell
  {
    /// <summary>
    /// Creates the badge when none was given; it is shown once there is badge text.
    /// </summary>
    void Setup ()
    {
      if (_badge == null)
        _badge = new BadgeView (new CGRect (0, 0, 70f, ContentView.Frame.Height));
      _badge.BackgroundColor = UIColor.Clear;
    }

    /// <summary>
    /// Hands the badge string and style to the badge and shows it; false when there is no text.
    /// </summary>
    bool AddTextToBagde ()
    {
      if (string.IsNullOrEmpty (_bagdeString))
        return false;

      _badge.Text = _bagdeString;
      _badge.TextColor = _badgeTextColor;
      _badge.BadgeColor = _badgeColor;
      _badge.CornerRadius = _badgeCornerRadius;
      _badge.ForceCircular = _forceCircular;
      if (_badge.Superview == null)
        AddSubview (_badge);
      return true;
    }
  }
}
