// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

using UIKit;

namespace WasteOnBoard.JobDetail
{
	partial class TimeSpentViewController
	{
		[Outlet]
		UIKit.UILabel labStartTime { get; set; }

		[Outlet]
		UIKit.UILabel labEndTime { get; set; }

		[Outlet]
		UIKit.UILabel labSpentTime { get; set; }

		[Outlet]
		UIKit.UIButton btnEditStartTime { get; set; }

		[Outlet]
		UIKit.UIButton btnEditEndTime { get; set; }

		[Outlet]
		UIKit.UIButton btnEditSpentTime { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (labStartTime != null) {
				labStartTime.Dispose ();
				labStartTime = null;
			}

			if (labEndTime != null) {
				labEndTime.Dispose ();
				labEndTime = null;
			}

			if (labSpentTime != null) {
				labSpentTime.Dispose ();
				labSpentTime = null;
			}

			if (btnEditStartTime != null) {
				btnEditStartTime.Dispose ();
				btnEditStartTime = null;
			}

			if (btnEditEndTime != null) {
				btnEditEndTime.Dispose ();
				btnEditEndTime = null;
			}

			if (btnEditSpentTime != null) {
				btnEditSpentTime.Dispose ();
				btnEditSpentTime = null;
			}
		}
	}
}
