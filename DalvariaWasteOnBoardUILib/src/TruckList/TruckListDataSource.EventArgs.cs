/*
 * Nested event data for TruckListDataSource that carries the Truck behind a table row, set once in
 * the constructor.
 */
namespace Dalvaria.WasteOnBoard.UILib.TruckList
{
    using System;
    using Foundation;
    using UIKit;
    using Dalvaria.WasteOnBoard.Model.Fleet;

    public partial class TruckListDataSource : UITableViewSource
    {
        public class RowEventArgs : EventArgs
        {
            public RowEventArgs(Truck data)
            {
				Data = data;
            }

            public Truck Data { get; private set; }
        }
    }
}
