// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

using UIKit;

namespace WasteOnBoard
{
	partial class LoginChecklistController
	{
		[Outlet]
		UIKit.UIBarButtonItem btnCancel { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnDone { get; set; }

		[Outlet]
		UIKit.UILabel labMaintChecked { get; set; }

		[Outlet]
		UIKit.UILabel labOdometerTitle { get; set; }

		[Outlet]
		UIKit.UILabel labTitle { get; set; }

		[Outlet]
		UIKit.UISegmentedControl segMaintChecked { get; set; }

		[Outlet]
		UIKit.UITableView tableView { get; set; }

		[Outlet]
		UIKit.UITextField txtOdometer { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnDone != null) {
				btnDone.Dispose ();
				btnDone = null;
			}

			if (labMaintChecked != null) {
				labMaintChecked.Dispose ();
				labMaintChecked = null;
			}

			if (labOdometerTitle != null) {
				labOdometerTitle.Dispose ();
				labOdometerTitle = null;
			}

			if (labTitle != null) {
				labTitle.Dispose ();
				labTitle = null;
			}

			if (segMaintChecked != null) {
				segMaintChecked.Dispose ();
				segMaintChecked = null;
			}

			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}

			if (txtOdometer != null) {
				txtOdometer.Dispose ();
				txtOdometer = null;
			}
		}
	}
}
