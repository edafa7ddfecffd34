/*
 * Navigation controller that is itself a badge sidebar item, so the sidebar can show it directly.
 * Constructors push the given root controller and build or take the CKSideBarItem that supplies
 * the row icons.
 */
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  public sealed class CKNavigationController : UINavigationController, ICKBadgeSidebarItem, ICKSidebarItem
  {
    public CKNavigationController (UIViewController controller, string selectedImaged, string unSelectedImage)
      : base (controller)
    {
      BarItem = new CKSideBarItem (selectedImaged, unSelectedImage);
    }
    
    public CKNavigationController (UIViewController controller, UIImage selected, UIImage unSelected)
      : base (controller)
    {
      BarItem = new CKSideBarItem (selected, unSelected);
    }
    
    public CKNavigationController (UIViewController controller, string imagePath)
      : base (controller)
    {
      BarItem = new CKSideBarItem (imagePath);
    }
    
    public CKNavigationController (UIViewController controller, UIImage image)
      : base (controller)
    {
      BarItem = new CKSideBarItem (image);
    }
    
    public CKNavigationController (CKSideBarItem barItem, UIViewController controller)
      : base (controller)
    {
      BarItem = barItem;
    }
    
    /// <summary>
    /// No root controller is pushed by this constructor.
    /// </summary>
    public CKNavigationController (CKSideBarItem barItem)
    {
      BarItem = barItem;
    }

    public CKSideBarItem BarItem { get; set; }

    /// <summary>
    /// Returns this, so selecting the row shows this navigation stack itself.
    /// </summary>
    public UIViewController Controller {
      get { return this; }
    }

    public bool IsSelected { get; set; }

    public string BadgeText { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Matches only when the first argument equals Name. An empty list gives false, and a null list
    /// throws.
    /// </summary>
    public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item
  }
}
