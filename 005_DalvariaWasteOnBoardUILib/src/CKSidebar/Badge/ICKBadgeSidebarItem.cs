namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
    public interface ICKBadgeSidebarItem : ICKSidebarItem
    {
        string BadgeText { get; set; }
    }
}
