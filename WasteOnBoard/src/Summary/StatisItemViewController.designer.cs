using Foundation;

namespace WasteOnBoard.Summary
{
    [Register ("StatisItemViewController")]
    partial class StatisItemViewController
    {
        [Outlet]
        UIKit.UILabel labTitle { get; set; }
        [Outlet]
        UIKit.UILabel labScheduled { get; set; }
        [Outlet]
        UIKit.UILabel labCompleted { get; set; }
        [Outlet]
        UIKit.UILabel labFailed { get; set; }
        [Outlet]
        UIKit.UILabel labPending { get; set; }
        [Outlet]
        UIKit.UILabel labPlaceHolder { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (labTitle != null) {
                labTitle.Dispose ();
                labTitle = null;
            }
            if (labScheduled != null) {
                labScheduled.Dispose ();
                labScheduled = null;
            }
            if (labCompleted != null) {
                labCompleted.Dispose ();
                labCompleted = null;
            }
            if (labFailed != null) {
                labFailed.Dispose ();
                labFailed = null;
            }
            if (labPending != null) {
                labPending.Dispose ();
                labPending = null;
            }
            if (labPlaceHolder != null) {
                labPlaceHolder.Dispose ();
                labPlaceHolder = null;
            }
        }
    }
}
