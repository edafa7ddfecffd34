/*
 * A table source whose first two rows open feedback screens for a session. It hands each new
 * controller to the ChangeScreen callback after guarding its unauthorized-access event.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.DORBENO.Feedback;
using WasteOnBoard.DORBENO.JobFeedbackList;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.FeedbackList
{
	public class FeedbackSource : UITableViewSource
	{
		const string CellIdentifier = "Feedbackcell";
		private Session _session;

		public Action<UIViewController> ChangeScreen;

		public FeedbackSource (Session session)
		{
			_session = session;

		}

		public Session Session
		{
			set { _session = value; }
		}
		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			// Row 0 opens job feedback only when some job has a WasteType. Row 1 always opens app
			// feedback. Other rows do nothing.
			switch(indexPath.Row)
			{
				case 0:
					if(_session.Jobs.Any (j => j.WasteType != null))
					{
						Navigate(new JobFeedbackListController(_session));
					}
					break;
				case 1:
					Navigate(new AppFeedbackViewController(_session));
					break;
			}
		}

		private void Navigate(UIViewController controller)
		{
			// IBaseController screens get a handler that cancels UnauthorizedAccess. Without
			// ChangeScreen nothing is shown.
			var baseController = controller as IBaseController;

			if(baseController != null)
			{
				baseController.UnauthorizedAccess += (sender, e) => e.Cancel = true;
			}

			if(ChangeScreen != null)
			{
				ChangeScreen(controller);
			}
		}
	}
}
