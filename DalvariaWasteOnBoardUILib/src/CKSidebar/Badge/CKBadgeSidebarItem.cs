/*
 * Plain sidebar item that pairs a view controller with its icons, title, name and badge text.
 * Every public constructor chains to the private one to store the controller. It then builds or
 * takes the CKSideBarItem that supplies the selected and unselected images.
 */
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  public class CKBadgeSidebarItem : ICKBadgeSidebarItem, ICKSidebarItem
  {
    public CKBadgeSidebarItem (UIViewController controller, string selectedPath, string unSelectedPath)
      : this (controller)
    {
      BarItem = new CKSideBarItem (selectedPath, unSelectedPath);
    }

    public CKBadgeSidebarItem (UIViewController controller, UIImage selected, UIImage unSelected)
      : this (controller)
    {
      BarItem = new CKSideBarItem (selected, unSelected);
    }
    
    public CKBadgeSidebarItem (UIViewController controller, string imagePath)
      : this (controller)
    {
      BarItem = new CKSideBarItem (imagePath);
    }
    
    public CKBadgeSidebarItem (UIViewController controller, UIImage image)
      : this (controller)
    {
      BarItem = new CKSideBarItem (image);
    }

    public CKBadgeSidebarItem (UIViewController controller, CKSideBarItem barItem)
      : this (controller)
    {
      BarItem = barItem;
    }

    /// <summary>
    /// Controller has no setter, so this is the only place it is assigned.
    /// </summary>
    private CKBadgeSidebarItem (UIViewController controller)
    {
      Controller = controller;
    }

    #region ICKBadgeSidebarItem Members

    public CKSideBarItem BarItem { get; set; }

    public UIViewController Controller { get; }

    public bool IsSelected { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// True only when the first argument equals Name. An empty list gives false, and a null list
    /// throws.
    /// </summary>
    public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item
    
    public string Title { get; set; }

    public string BadgeText { get; set; }
    #endregion
  }
}
