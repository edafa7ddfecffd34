using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using DcsBackOffice;
using Foundation;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// The app as it starts (sellaLinRegular's delegate for the idiom), pointed at the back-office stand-in, driven through
	/// the screen's commands: the log-on, then what the shell shows.
	/// </summary>
	public class AppShellTests
	{
		const string LogOn = "type txtTruckID 12\ntype txtDriverID 7\ntap btnAction\nwait 3\n";

		/// <summary>A text shown as its key (words joined by underscores), which has no English text.</summary>
		internal const string Key = "\"[a-z]+(_[a-z0-9]+)+\"";

		/// <summary>The documents (sessions, GPS tracks) of the app that Run started last.</summary>
		static string documents;

		/// <summary>
		/// Runs the app on the main loop, the commands on the console, and between the two parts what a test does
		/// (given the app); gives what the console printed.
		/// </summary>
		static string Run(string idiom, string commands, Action<AppDelegateCommon, BackOffice> between = null, string more = "")
		{
			Environment.SetEnvironmentVariable("WOB_IDIOM", idiom);
			DataAccess.DcsLogOnTests.EndMade();
			var configs = ConfigManager.Instance.Configs;
			var day = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
			// the sample day's first route alone: one shift, so no route to choose
			day.Descendants("DCS_MESSAGE").Where(m => DataAccess.DcsLogOnTests.OfRoute(m, "5002")).Remove();
			var file = Path.GetTempFileName();
			day.Save(file);
			var output = new StringWriter();
			using (var office = new BackOffice { Log = new StringWriter() }) {
				office.Start(0, file);
				Thread loop = MainLoopRun.Start();
				AppDelegateCommon app = null;
				var home = SessionManager.Instance;
				SessionManager store = null;
				var folder = documents = Path.Combine(Path.GetTempPath(), "wob-shell-" + Guid.NewGuid().ToString("N"));
				try {
					// made on the main thread, as UIApplication.Main makes it, then launched with the stand-in's address
					UIApplication.MainLoop.Send(() => app = idiom == "phone" ? (AppDelegateCommon)new sellaLinRegular.AppDelegateIPhone() : new sellaLinRegular.AppDelegateIPad());
					// GPS tracks of its own too
					Device.DataPath = folder;
					// a session store of its own: no session of another run to recover, none of this one left behind
					store = NewStore(folder);
					configs.ServerUrl = office.Url;
					UIApplication.SharedApplication.Delegate = app;
					// launched, its window made key: nothing of another test's on top of the screen
					UIApplication.MainLoop.Send(() => app.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary()));
					DeviceConsole.Run(new StringReader(commands), output);
					Assert.True(loop.Join(5000));
					if (between != null) {
						between(app, office);
						// the app started again in between is the one to end
						app = (AppDelegateCommon)UIApplication.SharedApplication.Delegate;
						loop = MainLoopRun.Start();
						DeviceConsole.Run(new StringReader(more), output);
						Assert.True(loop.Join(5000));
					}
				} finally {
					// the session ends, its traffic with it; the store is the one of the tests' home again
					if (app?.Session != null) {
						if (!loop.IsAlive)
							loop = MainLoopRun.Start();
						app.Session.LogOff(false, false);
						UIApplication.MainLoop.Post(UIApplication.MainLoop.Stop);
						loop.Join(5000);
					}
					// the saves still queued are written before the store goes; the store is the one of the tests' home again
					foreach (var started in new[] { store, SessionManager.Instance }.Distinct())
						started?.FlushPendingSave();
					Singleton.SetValue(null, home);
					if (Directory.Exists(folder))
						Directory.Delete(folder, true);
					configs.ServerUrl = null;
					Environment.SetEnvironmentVariable("WOB_IDIOM", null);
					File.Delete(file);
				}
			}
			return output.ToString();
		}

		internal static readonly FieldInfo Singleton = typeof(SessionManager).GetField("s_singltonInstance", BindingFlags.NonPublic | BindingFlags.Static);

		/// <summary>
		/// A session store of the app's own over the folder, read from it as at the app's start: the sessions of
		/// other tests and of a killed app, still hooked to the store they were saved in, are saved there, not here.
		/// </summary>
		internal static SessionManager NewStore(string folder)
		{
			var store = (SessionManager)Activator.CreateInstance(typeof(SessionManager), true);
			store.LocalDataPath = folder;
			store.Load(true);
			Singleton.SetValue(null, store);
			return store;
		}

		/// <summary>
		/// The app started again as after it was killed (nothing told): a new delegate for the idiom over the same
		/// documents, a session store of its own read from them, the screen's commands given; gives what they printed.
		/// </summary>
		static string StartAgain(string idiom, string commands)
		{
			var folder = documents;
			AppDelegateCommon app = null;
			UIApplication.MainLoop.Send(() => app = idiom == "phone" ? (AppDelegateCommon)new sellaLinRegular.AppDelegateIPhone() : new sellaLinRegular.AppDelegateIPad());
			Device.DataPath = folder;
			NewStore(folder);
			UIApplication.SharedApplication.Delegate = app;
			UIApplication.MainLoop.Send(() => app.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary()));
			var output = new StringWriter();
			DeviceConsole.Run(new StringReader(commands), output);
			return output.ToString();
		}

		/// <summary>
		/// Killed during its run without the log-off, the app offers at its next start to recover the session; the
		/// recovery logs on again and, once the connection holds, the stored session goes on with its started run,
		/// its route and its jobs, the fuel stop added before the kill, and sends nothing the back office took.
		/// </summary>
		[Fact]
		public void ASessionNotLoggedOffIsRecoveredAtTheNextStartWithItsRunRouteAndJobs()
		{
			string offered = null;
			Session killed = null, recovered = null;
			TextWriter sent = null;
			var screen = Run("pad", LogOn + "back\ntap btnStart\ntype txtOdometer 12345\ntap btnDone\nrow 0.0\ntap Save\nrow 0.0\n"
				+ "tab 3\ntap \"Fuel stops\"\ntype txtLocatioin Harbour fuel\ntype txtQty 85.5\ntap Save\nwait 6\n", (app, office) => {
				// killed: what was saved stays, its traffic ends
				sent = office.Log;
				killed = app.Session;
				var loop = MainLoopRun.Start();
				SessionManager.Instance.FlushPendingSave();
				killed.SessionDal.Disconnect();
				offered = StartAgain("pad", "screen\ntap OK\n");
				Assert.True(loop.Join(5000));
				loop = MainLoopRun.Start();
				var started = (AppDelegateCommon)UIApplication.SharedApplication.Delegate;
				for (int i = 0; i < 600 && (started.Session == null || !started.Session.IsRunStarted); i++)
					Thread.Sleep(100);
				recovered = started.Session;
				UIApplication.MainLoop.Post(UIApplication.MainLoop.Stop);
				Assert.True(loop.Join(5000));
			}, "screen\ntab 2\nscreen\ntab 3\nscreen\n");

			Assert.Contains("[alert] \"\": Sorry, the app seems to have crashed", offered);
			Assert.Contains("btnAction: button \"Recover session\"", offered);
			Assert.NotSame(killed, recovered);
			Assert.True(recovered.IsRunStarted);
			Assert.Contains("[screen] " + typeof(DORBENO.Home.DORBENOHomeViewController).FullName, screen);
			Assert.Contains("label \"REST-N - Residual waste, north\"", screen);
			Assert.Contains("-- REST-N - Residual waste, north (0 of ", screen);
			Assert.Contains("labCustName: label \"Bakery Miller\"", screen);
			Assert.Contains("labFuelStationName: label \"Harbour fuel\"", screen.Substring(screen.LastIndexOf("[screen] " + typeof(TipFuelRecordListViewController).FullName)));
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(sent.ToString(), "-> 22 StartRouteMessage"));
		}

		[Theory]
		[InlineData("pad")]
		[InlineData("phone")]
		public void AfterTheLogOnTheHomeShowsTheDriversShiftAndRouteAndItsLogOffCardShowsTheLoginScreenAgain(string idiom)
		{
			var output = Run(idiom, LogOn + "screen\ndoubletap \"Log off\"\ntype _valueField 12345\ntap Done\ntype _valueField 12400\ntap Done\ntap btnDone\nwait 5\n"
				+ "screen\n" + LogOn + "screen\n");
			var login = output.IndexOf("[screen] " + typeof(DORBENO.Login.LoginViewController).FullName);
			var screen = output.Substring(0, login);
			// logged off, the login screen logs on again: the home with the truck's shift
			var home = output.LastIndexOf("[screen] " + typeof(DORBENO.Home.DORBENOHomeViewController).FullName);
			Assert.Contains("lblTruck: label \"12\"", output.Substring(home));
			Assert.True(login < home);

			Assert.Contains("[screen] " + typeof(DORBENO.Home.DORBENOHomeViewController).FullName, screen);
			Assert.Contains("label \"REST-N - Residual waste, north\"", screen);
			Assert.Contains("label \"Route Not Started\"", screen);
			Assert.Contains("button \"Log off\"", screen);
			// the log-on's end enables the Start card
			Assert.Contains("btn: button \"Start\"", screen);
			Assert.DoesNotContain("button \"Start\" (disabled)", screen);
			Assert.DoesNotMatch(Key, screen);
		}

		/// <summary>
		/// A start of run whose odometer is refused starts no route. The older home's log-off (no run started) ends the
		/// shift and puts the older login form in the home tab; a wrong PIN shows the HTTP back office's refusal, the
		/// right one logs on and the app's screens go on with that session's jobs.
		/// </summary>
		[Fact]
		public void TheOlderFormLogsOnAgainAfterTheHomesLogOffAndTheJobListHasTheRoutesJobs()
		{
			string sent = null;
			var screen = Run("pad", LogOn + "back\ntap btnStart\ntype txtOdometer -5\ntap btnDone\nrow 0.0\ntap Save\nrow 0.0\nscreen\ntap Confirm\n"
				+ "tap btnLogOff\nwait 2\ntap textRunDate\ntap Done\ntap textRunDate\nscreen\ntype driverId 7\ntype driverPin 9999\ntype truckNum 12\ntap loginButton\nwait 3\nscreen\n"
				+ "type driverPin 1234\ntap loginButton\nwait 3\ntab 2\nscreen\n", (app, office) => sent = office.Log.ToString());

			Assert.Contains("[alert] \"\": Odo reading should be from 0 to 9999999.", screen);
			Assert.DoesNotContain("-> 22 StartRouteMessage", sent);
			Assert.Contains("truck 12 -> 119 EndShiftMessage", sent);
			Assert.Contains("[screen] " + typeof(LoginView).FullName, screen);
			// the run date's picker opens again after its Done
			Assert.Contains("datePicker: date", screen);
			Assert.Contains("statusMessage: label \"Wrong driver ID or PIN\"", screen);
			Assert.Contains("labCustName: label \"Bakery Miller\"", screen.Substring(screen.LastIndexOf("[screen] " + typeof(JobList.JobListViewController).FullName)));
			// the job's place from its order
			Assert.Contains("pin \"9001 Bakery Miller\" Mill Street 4 (52.38040, 4.89330)", screen.Substring(screen.LastIndexOf("[screen] " + typeof(JobList.JobListViewController).FullName)));
			Assert.Contains("http log-on refused: Wrong driver ID or PIN", sent);
			Assert.Contains("http (no session) -> LOGIN", sent);
		}

		/// <summary>On a phone the older form's run date picker closes with its Done.</summary>
		[Fact]
		public void OnAPhoneTheOlderFormsRunDatePickerClosesWithItsDone()
		{
			var screen = Run("phone", LogOn + "back\ntap btnLogOff\nwait 2\ntap textRunDate\ntap Done\nscreen\n");

			Assert.Contains("[screen] " + typeof(LoginView).FullName, screen);
		}

		/// <summary>The older form's Standalone goes on without a back office: the home and an empty job list.</summary>
		[Fact]
		public void TheOlderFormsStandaloneShowsTheHomeAndNoJobs()
		{
			var screen = Run("pad", LogOn + "back\ntap btnLogOff\nwait 2\ntap btnStandaloneMode\nwait 2\nscreen\ntab 2\nscreen\n");

			Assert.Contains("[screen] " + typeof(DORBENO.Home.DORBENOHomeViewController).FullName, screen);
			Assert.Contains("labMessage: label \"No jobs\"", screen);
		}

		[Fact]
		public void ALinkOpensTheTabItNames()
		{
			var screen = Run("pad", LogOn + "open wasteonboard://orders\nscreen\nopen wasteonboard://chat\nscreen\n");

			Assert.Contains("Open URL: wasteonboard://orders", screen);
			Assert.Contains("*2 \"Jobs\"", screen);
			Assert.Contains("[screen] " + typeof(DORBENO.Chat.ChatViewController).FullName, screen);
		}

		[Fact]
		public void TheMapShowsTheShiftsDepotUntilTheMapSettingsTurnDepotsOff()
		{
			var screen = Run("pad", LogOn + "screen\ntab 0\nrow 3.0\nscreen\n");

			var depot = "pin \"Northfield depot\" Harbour Road 1, Northfield (52.37900, 4.90000)";
			var after = screen.Substring(screen.IndexOf("[screen] " + typeof(Map.MapSettingsViewController).FullName));
			Assert.Contains(depot, screen.Substring(0, screen.Length - after.Length));
			Assert.Contains("pin \"9001 Bakery Miller\"", after);
			Assert.Contains("pin \"Harbour fuel\"", after);
			Assert.DoesNotContain(depot, after);
		}

		[Fact]
		public void PinsTappedOneAfterAnotherShowOneJobListAtATime()
		{
			var screen = Run("pad", LogOn + "tap \"9001 Bakery Miller\"\ntap \"9002 Corner Cafe\"\nscreen\n");

			Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, @"\[popover\]\r?\n\[screen\] " + typeof(JobList.JobListViewController).FullName));
		}

		/// <summary>Ten fixes along one street, about 120 m apart, heading west.</summary>
		static readonly double[][] Street = Enumerable.Range(0, 10).Select(i => new[] { 52.38051 + i * 0.00042, 4.89521 - i * 0.00172 }).ToArray();

		/// <summary>
		/// The run's ten fixes are sent (in millionths of a degree) and make the track the GPS tracks page lists with
		/// its length and replays to its last point; a fix that is not a number, amid them, is passed over.
		/// </summary>
		[Fact]
		public void TenFixesOfTheRunAreSentAndMakeATrackTheGpsTracksPageShowsWithItsLengthAndReplays()
		{
			var fixes = Street.Take(5).Append(new[] { double.NaN, 4.9 }).Concat(Street.Skip(5))
				.Select(f => string.Format(System.Globalization.CultureInfo.InvariantCulture, "gps {0} {1} 8 270\nwait 0.1\n", f[0], f[1]));
			string sent = null;
			var screen = Run("pad", LogOn + "back\ntap btnStart\ntype txtOdometer 12345\ntap btnDone\nrow 0.0\ntap Save\nrow 0.0\nwait 1\n" + string.Concat(fixes)
				+ "wait 6\nopen wasteonboard://home\ndoubletap \"GPS tracks\"\nscreen\ntap Replay\nwait 4\nscreen\n", (app, office) => sent = office.Log.ToString());

			Assert.Equal(10, sent.Split('\n').Count(l => l.Contains("-> 51 GpsLocationMessage")));
			Assert.Contains("XCOORD=4895210 YCOORD=523805", sent);
			var page = screen.Substring(screen.IndexOf("[screen] " + typeof(GpsTrack.TrackListViewController2).FullName));
			Assert.Contains("label \"1.1 km, ", page);
			// the replay's marker ends at the track's last point
			var last = page.Substring(page.LastIndexOf("[screen] " + typeof(GpsTrack.TrackListViewController2).FullName));
			Assert.Contains("(52.38429, 4.87973)", last);
		}

		[Fact]
		public void TheHomesReportCardSendsTheLogsThroughTheSessionUnderItsDriver()
		{
			string sent = null;
			Run("pad", LogOn + "doubletap Report\nwait 2\ntap Send\nwait 3\n", (app, office) => sent = office.Log.ToString());

			Assert.Contains("log file of 7: Logs_7_", sent);
		}

		[Fact]
		public void ASessionTheBackOfficeEndsGoesBackToTheLoginScreenWithItsMessage()
		{
			var screen = Run("phone", LogOn, (app, office) => {
				office.Execute("expire");
				// the app's next exchange finds its session key ended
				app.Session.RetrieveCodes(() => { });
				for (int i = 0; i < 100 && app.Session.Status != SessionStatus.Expired; i++)
					Thread.Sleep(50);
			}, "wait 1\nscreen\n");

			Assert.Contains("[screen] " + typeof(DORBENO.Login.LoginViewController).FullName, screen);
			Assert.Contains("label \"Your login has expired. Please log in again.\"", screen);
		}

		/// <summary>
		/// The home's split view asked to show the home list has its empty detail beside it again.
		/// </summary>
		[Fact]
		public void TheHomeSplitViewShowingTheHomeListKeepsADetail()
		{
			var session = new Session(Model.FakeSessionDal.Create());
			var split = new DORBENO.CKControllers.CKHomeController(session);
			split.ShowViewController(new DORBENO.Home.DORBENOHomeViewController(session), null);

			Assert.Same(split.Detail, split.ViewControllers[1]);
		}
	}
}
