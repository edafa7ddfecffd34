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
	partial class OperationItemViewController
	{
		[Outlet]
		UIKit.UIImageView imgActionType { get; set; }

		[Outlet]
		UIKit.UILabel labCustName { get; set; }

		[Outlet]
		UIKit.UILabel labAddr { get; set; }

		[Outlet]
		UIKit.UILabel labServDesc { get; set; }

		[Outlet]
		UIKit.UILabel labOperationDesc { get; set; }

		[Outlet]
		UIKit.UIImageView imgAnswer { get; set; }

		[Outlet]
		UIKit.UISegmentedControl segAnswer { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (imgActionType != null) {
				imgActionType.Dispose ();
				imgActionType = null;
			}

			if (labCustName != null) {
				labCustName.Dispose ();
				labCustName = null;
			}

			if (labAddr != null) {
				labAddr.Dispose ();
				labAddr = null;
			}

			if (labServDesc != null) {
				labServDesc.Dispose ();
				labServDesc = null;
			}

			if (labOperationDesc != null) {
				labOperationDesc.Dispose ();
				labOperationDesc = null;
			}

			if (imgAnswer != null) {
				imgAnswer.Dispose ();
				imgAnswer = null;
			}

			if (segAnswer != null) {
				segAnswer.Dispose ();
				segAnswer = null;
			}
		}
	}
}
