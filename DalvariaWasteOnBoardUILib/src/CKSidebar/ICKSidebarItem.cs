/*
 * Sidebar entry contract: its bar item, the view controller it shows, a settable title and
 * selection state, and a read-only name.
 */
namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
    using UIKit;

    public interface ICKSidebarItem
    {
        CKSideBarItem BarItem { get; set; }
        UIViewController Controller { get; }
        string Title { get; set; }
        bool IsSelected { get; set; }
        string Name { get; }
    }
}
