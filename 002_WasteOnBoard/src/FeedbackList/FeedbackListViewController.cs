using Foundation;
using System.CodeDom.Compiler;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.Integrations;
using Dalvaria.WasteOnBoard.UILib.MyTables;
using Dalvaria.WasteOnBoard.UILib.Styles;
using WasteOnBoard.DORBENO.JobDetail;
using WasteOnBoard.Helper;
using WasteOnBoard.UIReusableLib;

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
