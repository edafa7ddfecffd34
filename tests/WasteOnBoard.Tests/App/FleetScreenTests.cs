using System;
using System.IO;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// The job detail's fleet parts driven through the console, with the DCS data access, the fleet data access
	/// and the back-office stand-in (truck 12, driver 7, route PAPER-S; its FLEET: trucks 14 and 15 logged on, 16 off).
	/// </summary>
	public class FleetScreenTests
	{
		/// <summary>
		/// The commands on the main loop, as a user types them; what the screen answers goes to output.
		/// </summary>
		static void Touch(StringWriter output, string commands)
		{
			// the root appears at the main loop's first turn, before the commands
			var loop = MainLoopRun.Start();
			DeviceConsole.Run(new StringReader(commands), output);
			Assert.True(loop.Join(10000));
		}

		/// <summary>
		/// The screen shown again until what the back office answered is on it (at most 10 s).
		/// </summary>
		static string ScreenUntil(StringWriter output, Func<string, bool> shown)
		{
			for (int i = 0; i < 100 && !shown(output.ToString()); i++)
			{
				Thread.Sleep(100);
				Touch(output, "screen\n");
			}
			return output.ToString();
		}

		/// <summary>
		/// The session logged on with its fleet services, the run started (odometer 2, which allows reassigning),
		/// the job of Southbridge School in the job detail.
		/// </summary>
		static Job ShowJob(DcsBackOffice.BackOffice office, out Session session)
		{
			session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
			session.FleetManagerSessionDal = new FleetManagerSessionDal { ServerUrl = office.Url.TrimEnd('/'), LoginInfo = new ManagerLoginInfo() };
			session.AttachmentDataPath = Path.Combine(Path.GetTempPath(), "wob-fleet-" + Guid.NewGuid().ToString("N"));
			Assert.True(session.TryStartRoute(session.Routes[0]));
			session.StartRun(2, DateTime.Now);
			var job = session.Jobs.Single(j => j.CustName == "Southbridge School");
			var app = new AppDelegateCommon { Session = session };
			var detail = new JobDetailController { Session = session, Job = job };
			app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(detail) };
			app.Window.MakeKeyAndVisible();
			return job;
		}

		[Fact]
		public void ReassignListsTheFleetsTrucksInTheirGroupsAndGivesTheJobToThePickedOne()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				Session session;
				var job = ShowJob(office, out session);

				// Cancel closes the list: the job detail shows again
				var output = new StringWriter();
				Touch(output, "tap Reassign\n");
				ScreenUntil(output, o => o.Contains("-- Logged off"));
				var listed = output.ToString().Length;
				Touch(output, "tap Cancel\nscreen\n");
				Assert.DoesNotContain("labTruckNum", output.ToString().Substring(listed));
				Assert.Contains("[screen] " + typeof(JobDetailController).FullName, output.ToString().Substring(listed));

				output = new StringWriter();
				Touch(output, "tap Reassign\n");
				ScreenUntil(output, o => o.Contains("-- Logged off"));
				Touch(output, "row \"Ann Helper\"\n");
				var screen = output.ToString();
				Assert.Contains("-- Logged on", screen);
				Assert.Contains("labTruckNum: label \"14\" | labStatus: label \"Online\"", screen);
				Assert.Contains("labTruckNum: label \"15\"", screen);
				Assert.Contains("-- Logged off", screen);
				Assert.Contains("labTruckNum: label \"16\" | labStatus: label \"Offline\"", screen);
				Assert.DoesNotContain("labTruckNum: label \"12\"", screen);

				Assert.Equal("14", job.ReassignedToTruckNum);
				Assert.DoesNotContain(job, session.JobSiteGroups.SelectMany(g => g.JobSites).SelectMany(s => s.Jobs));
				Assert.Contains("fleet GetTrucksData device: 4 trucks", printed.ToString());
				Assert.Contains("REMARK_TYPE=REASSIGN REMARK=14", printed.ToString());
			}
		}

		[Fact]
		public void TheJobDetailListsRelatedJobsAndAttachmentsAndOpensOneDownloaded()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				Session session;
				ShowJob(office, out session);

				var output = new StringWriter();
				ScreenUntil(output, o => o.Contains("9201") && o.Contains("paper-s.txt"));
				Touch(output, "tap site-plan.txt\n");
				var screen = ScreenUntil(output, o => o.Contains("Preview"));
				Assert.Contains("label \"9201 GLASS-1 Empty glass bank: Not started\"", screen);
				Assert.Contains("label \"9202 REST-N Empty container: Completed\"", screen);
				Assert.Contains("label \"Site plan\"", screen);
				Assert.Contains("button \"vehicle-12.txt\"", screen);
				Assert.Contains("button \"paper-s.txt\"", screen);
				Assert.Contains("Preview Site plan (59 bytes): The containers stand behind the gym", screen);

				var file = Path.Combine(session.AttachmentDataPath, "Downloaded", "A-1-site-plan.txt");
				Assert.Equal("The containers stand behind the gym; the gate code is 4711.", File.ReadAllText(file));
				Assert.Contains("getAttachment A-1 site-plan.txt: 59 bytes", printed.ToString());
			}
		}

		[Fact]
		public void AManagerLoginTellsItsHandlerWhenDoneAndALaterLoginRuns()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var fleet = new FleetManagerSession(null);
			var done = new SemaphoreSlim(0);
			EventHandler<FleetManagerSession.LoginEventArgs> onCompleted = (sender, args) => done.Release();

			fleet.StartLogin(new ManagerLoginInfo(), onCompleted);
			Assert.True(done.Wait(10000));
			fleet.StartLogin(new ManagerLoginInfo(), onCompleted);
			Assert.True(done.Wait(10000));
		}
	}
}
