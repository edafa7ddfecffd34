/*
 * Navigation controller that serves as its own plain sidebar item. Controller returns the
 * instance, the bar item supplies the row icons, and the one-argument constructor pushes no root
 * controller.
 */
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  public sealed class CKNavigationController : UINavigationController, ICKSidebarItem
  {
    public CKNavigationController (CKSideBarItem barItem, UIViewController controller)
      : base (controller)
    {
      BarItem = barItem;
    }

    public CKNavigationController (CKSideBarItem barItem)
    {
      BarItem = barItem;
    }
    
    # region ICKSidebarItem
    public CKSideBarItem BarItem { get; set; }

    public UIViewController Controller {
      get { return this; }
    }

    public string Name { get; set; }

    public bool IsSelected { get; set; }

    #endregion
  }
}
