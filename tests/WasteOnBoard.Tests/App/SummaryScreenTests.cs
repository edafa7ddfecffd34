/*
 * Checks that a session's job, tip and fuel records feed its statistics, and that the figures
 * reach the screens that show them. The first test works jobs on a session built on
 * FakeSessionDal. It then reads the figures from the model, from the DORBENO home's statistics
 * card and from the summary table, collecting each view's label texts with Texts. The second test
 * puts an iPad home inside a window on the main loop and checks that completing a job updates its
 * label while it is on screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.Home;
using WasteOnBoard.Summary;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class SummaryScreenTests
	{
		/// <summary>
		/// Walks the view tree depth first, yielding a label's own text before the texts of its
		/// subviews, so the order of the texts follows the order of the views. Null texts are
		/// passed on, and the callers filter them out.
		/// </summary>
		static IEnumerable<string> Texts(UIView view)
		{
			if (view is UILabel label)
				yield return label.Text;
			foreach (var text in view.Subviews.SelectMany(Texts))
				yield return text;
		}

		/// <summary>
		/// The statistics follow the jobs worked and the tips recorded: every job in the day's
		/// figures, those with a container type also in a row a container type on the summary screen.
		/// </summary>
		[Fact]
		public void TheSummaryShowsTheFiguresOfTheSessionsJobsAndRecords()
		{
			// Gives this thread the base SynchronizationContext, whose Post runs callbacks on the
			// thread pool, so code that captures SynchronizationContext.Current finds one outside
			// the main loop.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var bin240 = new[] { new Job { ContainerType = "240", ContainerDesc = "Bin 240 l" }, new Job { ContainerType = "240", ContainerDesc = "Bin 240 l" } };
			var bin1100 = new Job { ContainerType = "1100", ContainerDesc = "Bin 1100 l" };
			var plain = new[] { new Job(), new Job() };
			// Adds five jobs: two of container type 240, two without a container type and one of
			// type 1100.
			session.Jobs.AddRange(bin240.Concat(plain).Concat(new[] { bin1100 }).ToArray());
			var summary = new SummaryViewController();
			summary.Session = session;

			// Completes one 240 job and one plain job. The second 240 job fails below, which
			// leaves one plain job and the 1100 job pending: 5 scheduled, 2 completed, 1 failed, 2
			// pending.
			foreach (var job in new[] { bin240[0], plain[0] }) {
				session.StartJob(job);
				session.CompleteJob(job);
			}
			session.StartJob(bin240[1]);
			session.FailJob(bin240[1], "N", "Not out");
			session.TipRecords.Add(new TipRecord(null) { WeightInFloat = 12000, WeightOutFloat = 8500 });
			session.TipRecords.Add(new TipRecord(null) { WeightInFloat = 9000, WeightOutFloat = 7000 });
			session.FuelStopRecords.Add(new FuelStopRecord());

			var day = session.Statistics.Jobs;
			Assert.Equal(new[] { 5, 2, 1, 2 }, new[] { day.ScheduledCount, day.CompletedCount, day.FailedCount, day.PendingCount });
			// Weight tipped is weight in minus weight out, summed over the records: (12000 - 8500)
			// + (9000 - 7000) = 5500 kg, shown in tonnes as 05.50 T.
			Assert.Equal(5500f, session.Statistics.TotalWeightTipped);
			Assert.Equal(new[] { "05.50 T", "1", "2" }, new[] { session.AdditionalStatsInformation.TotalWeightTipped,
				session.AdditionalStatsInformation.FuelStops, session.AdditionalStatsInformation.TipVisits });

			// the DORBENO home's statistics card
			var card = (WasteOnBoard.DORBENO.Home.Cards.Stats.SingleStatsCell)WasteOnBoard.DORBENO.Home.Cards.Stats.SingleStatsCell.Nib.Instantiate(null, null)[0];
			card.EndUpdateMileage();
			card.Session = session;
			card.UpdateView();
			Assert.Equal(new[] { "2 of 5", "2 of 5", "1 of 5", "Pending", "3 of 5", "Weight tipped", "05.50 T", "Fuel stops", "1", "Tip visits", "2" },
				Texts(card).Where(t => t != null).Take(11));

			// Only jobs with a container type get a row, so the plain jobs appear in none. The 240
			// row counts 2 scheduled, 1 completed, 1 failed and 0 pending. The 1100 row counts 1
			// scheduled and 1 pending.
			var table = (UITableView)summary.View.Subviews.Single();
			Assert.Equal(2, (int)table.Source.RowsInSection(table, 0));
			Assert.Equal(new[] { "Bin 240 l", "Scheduled", "Completed", "Failed", "Pending", "2", "1", "1", "0" }, Texts(table.Source.GetCell(table, NSIndexPath.FromRowSection(0, 0))).Where(t => t != null).Take(9));
			Assert.Equal(new[] { "Bin 1100 l", "Scheduled", "Completed", "Failed", "Pending", "1", "0", "0", "1" }, Texts(table.Source.GetCell(table, NSIndexPath.FromRowSection(1, 0))).Where(t => t != null).Take(9));
		}
	
		/// <summary>
		/// The iPad home's figures follow the jobs worked while it shows.
		/// </summary>
		[Fact]
		public void TheHomesFiguresFollowTheJobsWorked()
		{
			// Runs on the main loop, because the home screen is set up in a window with a
			// navigation controller and loaded before the job is worked.
			MainLoopRun.Run("home figures", () => {
				var session = new Session(FakeSessionDal.Create(), new DeviceLoginInfo { TruckNo = "12", DriverId = "7" });
				session.DriversTeam = new Dalvaria.WasteOnBoard.Model.DriversTeam.DriversTeamModel("T1", 7, "Ann");
				var jobs = new[] { new Job(), new Job { ContainerType = "240" } };
				session.Jobs.AddRange(jobs);
				var app = new AppDelegateCommon { Session = session };
				var home = new HomeViewController { Session = session };
				app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(home) };
				home.LoadViewIfNeeded();

				session.StartJob(jobs[1]);
				session.CompleteJob(jobs[1]);

				// The label is a non-public instance property, so it is read by reflection. Only
				// jobs[1] is completed, hence the text 1.
				var label = typeof(HomeViewController).GetProperty("labSiteCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal("1", ((UILabel)label.GetValue(home)).Text);
			});
		}
}
}
