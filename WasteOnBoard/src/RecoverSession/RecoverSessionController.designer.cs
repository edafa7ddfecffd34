// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

using UIKit;

namespace WasteOnBoard.RecoverSession
{
	partial class RecoverSessionController
	{
		[Outlet]
		UIKit.UIBarButtonItem btnDone { get; set; }

		[Outlet]
		UIKit.UITableView tableView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnDone != null) {
				btnDone.Dispose ();
				btnDone = null;
			}

			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}
		}
	}
}
