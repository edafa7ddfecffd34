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
	partial class SessionCell
	{
		[Outlet]
		UIKit.UIButton btnUpload { get; set; }

		[Outlet]
		UIKit.UILabel labKey { get; set; }

		[Outlet]
		UIKit.UILabel labRouteNum { get; set; }

		[Outlet]
		UIKit.UILabel labRunDate { get; set; }

		[Outlet]
		UIKit.UILabel labStatus { get; set; }

		[Outlet]
		UIKit.UILabel labUnsentMsg { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnUpload != null) {
				btnUpload.Dispose ();
				btnUpload = null;
			}

			if (labKey != null) {
				labKey.Dispose ();
				labKey = null;
			}

			if (labRouteNum != null) {
				labRouteNum.Dispose ();
				labRouteNum = null;
			}

			if (labRunDate != null) {
				labRunDate.Dispose ();
				labRunDate = null;
			}

			if (labStatus != null) {
				labStatus.Dispose ();
				labStatus = null;
			}

			if (labUnsentMsg != null) {
				labUnsentMsg.Dispose ();
				labUnsentMsg = null;
			}
		}
	}
}
