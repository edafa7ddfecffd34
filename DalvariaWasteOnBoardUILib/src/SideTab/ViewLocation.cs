namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    /// <summary>
    /// Defines where you would like the view to appear for a specified side tab item.
    /// </summary>
    public enum ViewLocation
    {
        /// <summary>
        /// On the left the "master" panel 
        /// </summary>
        Left,
        /// <summary>
        /// On the right as the "detail" panel
        /// </summary>
        DetailPanel,
        /// <summary>
        /// Cover the entire SideTabViewController view.
        /// </summary>
        FullScreen,
        /// <summary>
        /// Never display the view.
        /// </summary>
        None,
        /// <summary>
        /// The default: in the inner content view beside the tab bar, as Left.
        /// </summary>
        Default = Left
    }
}
