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
	partial class SignatureViewController
	{
		[Outlet]
		UIKit.UIBarButtonItem btnCancel { get; set; }

		[Outlet]
		UIKit.UIBarButtonItem btnSave { get; set; }

		[Outlet]
		UIKit.UIImageView imgSignature { get; set; }

		[Outlet]
		UIKit.UILabel labSignature { get; set; }

		[Outlet]
		WasteOnBoard.JobDetail.DrawingView signature { get; set; }

		[Outlet]
		UIKit.UITextField txtPrintName { get; set; }

		[Outlet]
		UIKit.UIWebView webContent { get; set; }

		void ReleaseDesignerOutlets ()
		{
			btnCancel = null;
			btnSave = null;
			imgSignature = null;
			labSignature = null;
			signature = null;
			txtPrintName = null;
			webContent = null;
		}
	}
}
