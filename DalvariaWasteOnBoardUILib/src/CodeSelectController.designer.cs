// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using System.CodeDom.Compiler;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
    partial class CodeSelectController
    {
        [Outlet]
        UIKit.UITableView tableView { get; set; }

        [Outlet]
        UIKit.UITextField txtCustome { get; set; }

        [Outlet]
        UIKit.UIImageView imgCheckmark { get; set; }

        [Outlet]
        UIKit.UILabel labCustom { get; set; }

        [Outlet]
        UIKit.UILabel labPredefined { get; set; }

        [Outlet]
        UIKit.UIToolbar toolbar { get; set; }

        [Outlet]
        UIKit.UIBarButtonItem btnCopyToCustom { get; set; }
        
        void ReleaseDesignerOutlets ()
        {
            if (tableView != null) {
                tableView.Dispose ();
                tableView = null;
            }

            if (txtCustome != null) {
                txtCustome.Dispose ();
                txtCustome = null;
            }

            if (imgCheckmark != null) {
                imgCheckmark.Dispose ();
                imgCheckmark = null;
            }

            if (labCustom != null) {
                labCustom.Dispose ();
                labCustom = null;
            }

            if (labPredefined != null) {
                labPredefined.Dispose ();
                labPredefined = null;
            }

            if (toolbar != null) {
                toolbar.Dispose ();
                toolbar = null;
            }

            if (btnCopyToCustom != null) {
                btnCopyToCustom.Dispose ();
                btnCopyToCustom = null;
            }
        }
    }
}
