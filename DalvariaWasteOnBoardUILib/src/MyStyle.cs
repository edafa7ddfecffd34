namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// Font sizes of the app's texts.
    /// </summary>
    public static class MyStyle
    {
        public const float FontText = 16f;
        public const float FontTextSmall = 12f;
    }

    public static class Constants
    {
        public static class UI
        {
            /// <summary>
            /// Padding around controls laid out in a flow (Helpers.FlowLayoutSubviewsVert).
            /// </summary>
            public const float ControlsSpace = 8f;
        }
    }
}
