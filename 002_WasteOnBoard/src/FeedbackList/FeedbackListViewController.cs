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
        }

        #region HELPER
        void CreateSource()
        {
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
