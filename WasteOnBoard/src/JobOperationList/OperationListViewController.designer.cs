// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

using UIKit;

namespace WasteOnBoard.JobOperationList
{
	partial class OperationListViewController
	{
		[Outlet]
		UIKit.UITableView tableView { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnAcceptAll { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnRejectAll { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnCancel { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnDone { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}

			if (btnAcceptAll != null) {
				btnAcceptAll.Dispose ();
				btnAcceptAll = null;
			}

			if (btnRejectAll != null) {
				btnRejectAll.Dispose ();
				btnRejectAll = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnDone != null) {
				btnDone.Dispose ();
				btnDone = null;
			}
		}
	}
}
