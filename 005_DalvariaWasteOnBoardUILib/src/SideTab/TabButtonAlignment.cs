namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    /// <summary>
    /// Which end of the side tab bar a tab button (or separator) is placed at.
    /// </summary>
    public enum TabButtonAlignment
    {
        Top,
        Bottom
    }
}
