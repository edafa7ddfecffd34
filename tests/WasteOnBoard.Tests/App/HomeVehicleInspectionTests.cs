/*
 * Checks the odometer entry of the vehicle inspection against the session's run state. The entry
 * controller is given two callbacks. One updates the start odometer while no stop is done, and the
 * other completes the inspection when its save button is tapped. Completing a job afterwards
 * freezes the start odometer.
 */
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class HomeVehicleInspectionTests
	{
		[Fact]
		public void TheOdometerEntryRecordsTheInspectionAndTheStartOdometerOnlyBeforeTheFirstStop()
		{
			// Sets a plain context for code that captures the current context.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var job = new Job { RouteId = 1, CustName = "Smith", CustAddress1 = "1 High St" };
			var session = new Session(FakeSessionDal.Create());
			session.Jobs.AddRange(new[] { job });
			// the start of run's reading is the truck's current one
			session.StartRun(1100, System.DateTime.Now);
			Assert.Equal(1100, session.CurrentOdoMeter);

			// The constructor callback goes to UpdateStartOdometerOnZeroStops and the completion
			// callback to CompleteVehicleInspection. Saving 1200 after a start of 1100 sets both
			// the current and start readings to 1200.
			var entry = new VirOdometerController(odo => session.UpdateStartOdometerOnZeroStops(odo))
			{
				OnCompleted_NavigateToNextPage = odo => session.CompleteVehicleInspection(odo)
			};
			entry.LoadViewIfNeeded();
			entry.Value = 1200;
			entry.NavigationItem.RightBarButtonItem.SendClicked();

			Assert.True(session.VirCompleted);
			Assert.Equal(1200, session.CurrentOdoMeter);
			Assert.Equal(1200, session.StartOdometer);

			// Once one job is completed, a new reading of 1300 no longer moves the start odometer,
			// which stays at 1200.
			session.StartJob(job);
			session.CompleteJob(job);
			session.UpdateStartOdometerOnZeroStops(1300);
			Assert.Equal(1200, session.StartOdometer);
		}
	}
}
