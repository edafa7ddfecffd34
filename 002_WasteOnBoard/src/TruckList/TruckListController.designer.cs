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
            DisposeOutlets(tableView);
        }
    }
}
