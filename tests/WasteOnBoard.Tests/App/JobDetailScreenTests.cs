using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.DataAccess;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class JobDetailScreenTests
	{
		/// <summary>
		/// The screen's commands on the main loop, as a user types them; what the screen answered.
		/// </summary>
		static string Touch(string commands)
		{
			var output = new StringWriter();
			// the root appears at the main loop's first turn, before the commands
			var loop = MainLoopRun.Start();
			DeviceConsole.Run(new StringReader(commands), output);
			Assert.True(loop.Join(10000));
			return output.ToString();
		}

		/// <summary>
		/// A job of the sample day's log-on opened in the detail: its header and sections show the data file's
		/// values, next and previous go through the route's jobs, the header starts, completes and fails (with
		/// a code of the session's) jobs, and completing a completed job is refused on the screen, not sent.
		/// </summary>
		[Fact]
		public void TheDetailShowsTheLoggedOnJobAndWorksItFromItsHeader()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed)) {
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Jobs.Count == 3);
				var app = new AppDelegateCommon { Session = session };
				var detail = new JobDetailController { Session = session, Job = session.Jobs[0] };
				// a misc charge is no material: the job completes as any other
				session.Jobs[0].AddMiscCharge(new Dalvaria.WasteOnBoard.Model.MiscCharge.MiscChargeItem { Description = "Extra lift", UnitPrice = 12.5f, Quantity = 2 });
				app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(detail) };
				app.Window.MakeKeyAndVisible();

				var screen = Touch("screen\ntap Next\nscreen\ntap Previous\ntap Start\ntap Complete\ntap Ja\nscreen\nwait 1\n");
				Assert.Contains("[navigation bar] \"Southbridge School\"", screen);
				Assert.Contains("label \"Southbridge School : Empty container\"", screen);
				Assert.Contains("label \"Not started\"", screen);
				Assert.Contains("label \"School Lane 1\"", screen);
				Assert.Contains("label \"Service Id\" | label \"Empty container\"", screen);
				Assert.Contains("0.9 label \"Waste Type\" | label \"Paper and cardboard\"", screen);
				Assert.Contains("[navigation bar] \"Print Shop Ink\"", screen);
				Assert.Equal(JobStatus.Completed, session.Jobs[0].JobStatus);
				Assert.Contains("label \"Completed\"", screen);

				var sent = printed.ToString();
				screen = Touch("tap Complete\nscreen\ntap Done\nwait 1\n");
				Assert.Contains("[alert] \"Job operation refused\": A job that is Completed can't be completed or failed.", screen);
				Assert.Equal(sent, printed.ToString());

				screen = Touch("tap Next\ntap Start\ntap Fail\nscreen\nrow 0.0\nscreen\n");
				Assert.Contains("0.0 label \"Container not accessible\"", screen);
				Assert.Equal(JobStatus.Failed, session.Jobs[1].JobStatus);
				Assert.Equal("1", session.Jobs[1].FailureCode);
				Assert.Contains("label \"Failed\"", screen);
			}
		}

		/// <summary>
		/// A started job of an order with a disposal site, completed from its header, is disposed of there: the
		/// order's disposal goes to the back office and is the session's last.
		/// </summary>
		[Fact]
		public void AJobCompletedFromItsHeaderReportsItsOrdersDisposal()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed)) {
				var session = DcsRecordsTests.LogOn(office);
				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				session.StartJob(bakery);
				var app = new AppDelegateCommon { Session = session };
				app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(new JobDetailController { Session = session, Job = bakery }) };
				app.Window.MakeKeyAndVisible();

				Touch("tap Complete\ntap Ja\nwait 1\n");
				Assert.True(((Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal)session.SessionDal).Flush());
				Assert.Equal("North transfer station", session.WasteDisposalModel.Last.WasteDisposalLocation.Name);
				Assert.Contains("-> 24 StartDisposalFromOrderMessage ROUTE_UNIQUE_ID=5001 ORDER_UNIQUE_ID=7001", printed.ToString());
				Assert.Contains("-> 40 WeighingDetailsForOrderMessage ROUTE_UNIQUE_ID=5001 ORDER_UNIQUE_ID=7001 WEIGHT=0", printed.ToString());
				Assert.Contains("-> 25 EndDisposalFromOrderMessage ROUTE_UNIQUE_ID=5001 ORDER_UNIQUE_ID=7001", printed.ToString());
			}
		}

		/// <summary>The job detail given its session before its view loads, as it is before it is shown, takes it.</summary>
		[Fact]
		public void TheDetailTakesItsSessionBeforeItsViewLoads()
		{
			var detail = new JobDetailView { Session = new Session(FakeSessionDal.Create()) };
			Assert.False(detail.IsViewLoaded);
		}

		/// <summary>
		/// The job detail shown and left twice keeps no login callback on its session: a later expiry opens no
		/// login from a screen that is gone.
		/// </summary>
		[Fact]
		public void TheDetailLeftTwiceKeepsNoLoginCallbackOnItsSession()
		{
			var session = new Session(FakeSessionDal.Create());
			var detail = new JobDetailView { View = new UIView(UIScreen.MainScreen.Bounds) };
			// the outlets its nib would connect
			foreach (var outlet in typeof(JobDetailView).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic).Where(p => p.GetCustomAttribute<OutletAttribute>() != null))
				outlet.SetValue(detail, Activator.CreateInstance(outlet.PropertyType));
			detail.View.AddSubview((UIView)typeof(JobDetailView).GetProperty("viewJobOperation", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(detail));
			detail.Session = session;
			new UINavigationController(detail);
			for (int i = 0; i < 2; i++) {
				detail.ViewWillAppear(false);
				detail.ViewWillDisappear(false);
			}
			Assert.Null(typeof(Session).GetField("AuthorizationRequired", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(session));
		}

		/// <summary>A section cell the runtime makes from its handle keeps its sub cards too.</summary>
		[Fact]
		public void ASectionMadeFromItsHandleTakesSubCards()
		{
			var section = new GenericSectionCell(System.IntPtr.Zero);
			section.AddSubItem(new GenericSectionCell("Child"));
			Assert.Single(section.SubCards);
		}

		/// <summary>A group's row folds its jobs to their sites on one tap and unfolds them on the next.</summary>
		[Fact]
		public void AGroupRowFoldsItsJobsOnOneTapAndUnfoldsThemOnTheNext()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter())) {
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Jobs.Count == 3);
				var output = TeamScreenTests.Drive(new UINavigationController(new JobList.JobListViewController { Session = session }), session, "row 0.0\nscreen\nrow 0.0\nscreen\n");
				var unfolded = output.LastIndexOf("[screen]");
				Assert.DoesNotContain("labServiceDesc", output.Substring(0, unfolded));
				Assert.Contains("labServiceDesc: label \"Empty container (3): Not started\"", output.Substring(unfolded));
			}
		}
	}
}
