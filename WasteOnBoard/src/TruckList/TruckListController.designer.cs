using Foundation;
using UIKit;

namespace WasteOnBoard.TruckList
{
    partial class TruckListController
    {
        [Outlet]
        private UITableView tableView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (tableView != null) {
                tableView.Dispose();
                tableView = null;
            }
        }
    }
}
