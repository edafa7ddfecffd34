using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Tests.Model;
using WasteOnBoard.Util;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class JobLastLogTests
	{
		[Fact]
		public void TheLogAndNoteScreensReadTheSelectedJobsNewestLog()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { RouteId = 1, CustName = "Smith", CustAddress1 = "1 High St" };
			session.Jobs.AddRange(new[] { job });
			new AppDelegateCommon().Session = session;

			Assert.Null(MyHelper.LastLog);

			session.SelectedJob = job;
			job.AddLog("Arrived");
			job.AddLog("Bin emptied");

			Assert.Equal("Bin emptied", MyHelper.LastLog.Message);
		}
	}
}
