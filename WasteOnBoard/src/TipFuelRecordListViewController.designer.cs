using Foundation;
using System.CodeDom.Compiler;
using UIKit;

namespace WasteOnBoard
{
    partial class TipFuelRecordListViewController
    {
        [Outlet]
		UITableView tableView { get; set; }
		
		void ReleaseDesignerOutlets ()
		{
			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}
		}
    }
}
