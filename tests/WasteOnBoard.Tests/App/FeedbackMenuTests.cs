/*
 * Checks the feedback menu's table source by calling RowSelected directly and catching the
 * controller it hands to ChangeScreen. Row 0 opens the job feedback list only once the session has
 * a job with a waste type. Row 1 opens the driver feedback form.
 */
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Feedback;
using WasteOnBoard.DORBENO.JobFeedbackList;
using WasteOnBoard.FeedbackList;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class FeedbackMenuTests
	{
		[Fact]
		public void JobFeedbackOpensOnlyWithAJobThatHasWasteAndDriverFeedbackOpensTheFeedbackForm()
		{
			var session = new Session(FakeSessionDal.Create());
			var source = new FeedbackSource(session);
			UIViewController opened = null;
			source.ChangeScreen = c => opened = c;

			// With no jobs in the session, row 0 hands no controller to ChangeScreen.
			source.RowSelected(null, NSIndexPath.FromRowSection(0, 0));
			Assert.Null(opened);

			session.Jobs.Add(new Job { JobNumber = "J1", WasteType = "Paper" });
			source.RowSelected(null, NSIndexPath.FromRowSection(0, 0));
			var list = Assert.IsType<JobFeedbackListController>(opened);
			// Reading View loads the list controller so its table and source exist.
			var _ = list.View;
			var cell = list.TableView.Source.GetCell(list.TableView, NSIndexPath.FromRowSection(0, 0));
			// The job's waste type appears as the cell's detail text.
			Assert.Equal("Paper", cell.DetailTextLabel.Text);

			source.RowSelected(null, NSIndexPath.FromRowSection(1, 0));
			Assert.IsType<AppFeedbackViewController>(opened);
		}
	}
}
