/*
 * Nested event data for SideTabViewController describing a selection change, holding the
 * previously selected tab item and the newly selected one.
 */
namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    using System;
    using Foundation;
    using UIKit;

    public partial class SideTabViewController : UIViewController
    {
        public class SelectedItemChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Internal, so only code in this assembly can create these arguments.
            /// </summary>
            internal SelectedItemChangedEventArgs(SideTabItem oldItem, SideTabItem newItem)
            {
                OldItem = oldItem;
                NewItem = newItem;
            }

            public SideTabItem OldItem { get; private set; }

            public SideTabItem NewItem { get; private set; }
        }
    }
}
