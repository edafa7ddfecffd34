/*
 * Feedback table screen: loading the view builds a FeedbackSource over the shared session and
 * hands it a callback that pushes whatever controller the source produces.
 */
using Foundation;
using System.CodeDom.Compiler;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.DORBENO.JobDetail;
using WasteOnBoard.Helper;

namespace WasteOnBoard.FeedbackList
{
    /// <summary>
    /// Screen listing feedback items.
    /// </summary>
    public class FeedbackListViewController : UITableViewController
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Runs once per view load, after the base call, so the table view exists to take the
            // source.
            CreateSource();
        }

        #region HELPER
        /// <summary>
        /// The feedback menu of the app's session; a row's screen is pushed.
        /// </summary>
        void CreateSource()
        {
            // NavigationController is read when a row's screen is pushed, not here, so this
            // controller must be in a navigation stack by then.
            TableView.Source = new FeedbackSource(AppDelegateCommon.SharedInstance.Session)
            {
                ChangeScreen = controller => NavigationController.PushViewController(controller, true)
            };
        }
        #endregion

        #region EVENT HANDLER
        public override void ViewWillLayoutSubviews()
        {
            base.ViewWillLayoutSubviews();
        }
        #endregion
    }
}
