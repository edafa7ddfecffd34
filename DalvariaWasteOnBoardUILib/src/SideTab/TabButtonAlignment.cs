/*
 * Where the tab buttons are aligned: top or bottom.
 */
namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    public enum TabButtonAlignment
    {
        Top,
        Bottom
    }
}
