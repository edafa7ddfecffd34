using Foundation;

namespace WasteOnBoard.BinSerialTracking
{
    [Register ("RecordEditorViewController")]
    partial class RecordEditorViewController
    {
        [Outlet]
        UIKit.UITableViewCell cellGeneralInfo { get; set; }
        
        [Outlet]
        UIKit.UITableView tableView { get; set; }
        
        [Outlet]
        UIKit.UITextField txtSerialNum { get; set; }
        
        [Outlet]
        UIKit.UISegmentedControl segBinEmpty { get; set; }
        
        [Outlet]
        UIKit.UIButton btnScan { get; set; }
    }
}
