/*
 * Event data carrying the new visibility state, set once through the constructor.
 */
namespace Dalvaria.WasteOnBoard.UILib.Notification
{
    using System;

    public class VisibilityChangeArgs : EventArgs
    {
        public VisibilityChangeArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public bool IsVisible { private set; get; }
    }
}
