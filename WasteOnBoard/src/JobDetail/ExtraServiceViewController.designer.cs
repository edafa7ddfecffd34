using Foundation;

namespace WasteOnBoard.JobDetail
{
    [Register ("ExtraServiceViewController")]
    partial class ExtraServiceViewController
    {
        [Outlet]
        UIKit.UIBarButtonItem btnCancel { get; set; }
        
        [Outlet]
        UIKit.UIBarButtonItem btnSave { get; set; }
        
        [Outlet]
        UIKit.UIPickerView picker { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (btnCancel != null) {
                btnCancel.Dispose ();
                btnCancel = null;
            }
            if (btnSave != null) {
                btnSave.Dispose ();
                btnSave = null;
            }
            if (picker != null) {
                picker.Dispose ();
                picker = null;
            }
        }
    }
}
