/*
 * Adds editable badge text and a deeplink attempt that reports success to a sidebar item.
 */
namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
    using System.Collections.Generic;

    public interface ICKBadgeSidebarItem : ICKSidebarItem
    {
        string BadgeText { get; set; }
        bool TryDeeplink(List<string> args);
    }
}
