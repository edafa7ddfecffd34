using System;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
using WasteOnBoard.DriverMessages;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class DriverMessageScreenTests
	{
		[Fact]
		public void TheScreenListsAndReadsTheMessagesAndAReplyNamesTheSiteAndItsJobs()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var first = new Job { JobNumber = "J1", RouteId = 1, CustName = "Smith", CustAddress1 = "1 High St" };
			var second = new Job { JobNumber = "J2", RouteId = 1, CustName = "Smith", CustAddress1 = "1 High St" };
			session.Jobs.AddRange(new[] { first, second });
			session.SelectedJob = first;
			session.DriverMessages.Add(new DriverMessage(DriverMessageSource.Dispatcher, null, "T1") { Direction = DriverMessageDirection.Incoming, IsUnread = true, Text = "Call the office" });
			// the driver login sets the truck; no login screen runs in this test
			typeof(Session).GetProperty("LoginInfo").SetValue(session, new DeviceLoginInfo { TruckNo = "T7" });
			new AppDelegateCommon().Session = session;

			var controller = new DriverMessageController();
			var table = controller.View.Subviews.OfType<UITableView>().Single();
			controller.Session = session;
			Assert.Equal(1, (int)table.NumberOfRowsInSection(0));
			// nothing in the program shows this screen, so no push raises its appearance: the test raises it
			controller.ViewDidAppear(false);
			Assert.Equal(0, session.DriverMessages.AmountOfUnreadMessage);

			var site = session.JobSite;
			var data = new DriverMessageData(null, site.JobSiteGroup, new TodaysJobList().GetJobInfoValueString(session, site.JobSiteGroup), site.CustName, DateTime.UtcNow, null);
			var draft = new DraftReplyController { DriverMessage = data };
			var closed = false;
			draft.CustomAction = c => closed = true;
			var _ = draft.View;
			draft.Text = "On my way";
			draft.NavigationItem.RightBarButtonItem.SendClicked();

			Assert.True(closed);
			var reply = session.DriverMessages.Single(m => m.Direction == DriverMessageDirection.Outgoing);
			Assert.Equal("Smith (J1, J2): On my way", reply.Text);
		}
	}
}
