/*
 * Holds the selected and unselected icons that a sidebar cell shows.
 */
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  public class CKSideBarItem
  {
    private readonly string _backgroundImage;
    private UIImage _image;

    public CKSideBarItem ()
    {
    }
    
    public CKSideBarItem (string backgroundImage)
    {
      _backgroundImage = backgroundImage;
    }
    
    public CKSideBarItem (UIImage image)
    {
      _image = image;
    }
    
    /// <summary>
    /// Only this constructor and the two-path one set Selected and UnSelected; the others leave
    /// both null, so cells get no icons. UIImage.FromFile gives null for a missing file.
    /// </summary>
    public CKSideBarItem (UIImage selected, UIImage unSelected)
    {
      Selected = selected;
      UnSelected = unSelected;
    }
    
    public CKSideBarItem (string selected, string unSelected)
    {
      Selected = UIImage.FromFile(selected);
      UnSelected = UIImage.FromFile(unSelected);
    }

    public UIImage Selected { get; private set; }
    
    public UIImage UnSelected { get; private set; }

    public UIImage Image {
      set { _image = value; }
    }
  }
}
