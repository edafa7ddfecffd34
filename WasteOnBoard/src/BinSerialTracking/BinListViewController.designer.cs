using Foundation;

namespace WasteOnBoard.BinSerialTracking
{
    [Register ("BinListViewController")]
    partial class BinListViewController
    {
        [Outlet]
        UIKit.UIButton btnBinOn { get; set; }
        
        [Outlet]
        UIKit.UIButton btnBinOff { get; set; }
        
        [Outlet]
        UIKit.UITableView tableView { get; set; }
        
        [Outlet]
        UIKit.UIButton btnScan { get; set; }
    }
}
