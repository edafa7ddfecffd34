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
	/// The app as it starts (008's delegate for the idiom), pointed at the back-office stand-in, driven through
	/// the screen's commands: the log-on, then what the shell shows.
	/// </summary>
	public class AppShellTests
	{
		const string LogOn = "type txtTruckID 12\ntype txtDriverID 7\ntap btnAction\nwait 3\n";

		/// <summary>
		/// Runs the app on the main loop, the commands on the console, and between the two parts what a test does
		/// (given the app); gives what the console printed.
		/// </summary>
		static string Run(string idiom, string commands, Action<AppDelegateCommon, BackOffice> between = null, string more = "")
		{
			Environment.SetEnvironmentVariable("WOB_IDIOM", idiom);
			var configs = ConfigManager.Instance.Configs;
			var day = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
			// the sample day's first route alone: one shift, so no route to choose
			day.Descendants("DCS_MESSAGE").Where(m => ((string)m.Attribute("ROUTE_UNIQUE_ID") ?? (string)m.Element("ROUTE_UNIQUE_REFERENCE")) == "5002").Remove();
			var file = Path.GetTempFileName();
			day.Save(file);
			var output = new StringWriter();
			using (var office = new BackOffice { Log = new StringWriter() }) {
				office.Start(0, file);
				Thread loop = StartMainLoop();
				AppDelegateCommon app = null;
				var store = SessionManager.Instance;
				var folder = Path.Combine(Path.GetTempPath(), "wob-shell-" + Guid.NewGuid().ToString("N"));
				System.Collections.Generic.List<SessionInfo> kept = null;
				try {
					// made on the main thread, as UIApplication.Main makes it, then launched with the stand-in's address
					UIApplication.MainLoop.Send(() => app = idiom == "phone" ? (AppDelegateCommon)new sellaLinRegular.AppDelegateIPhone() : new sellaLinRegular.AppDelegateIPad());
					// a session store of its own: no session of another run to recover, none of this one left behind
					kept = store.SessionInfoList.InfoItems.ToList();
					store.LocalDataPath = folder;
					store.SessionInfoList.InfoItems.Clear();
					configs.ServerUrl = office.Url;
					UIApplication.SharedApplication.Delegate = app;
					// nothing on top of the screen, as UIApplication.Main starts it
					typeof(DeviceConsole).GetMethod("Clear", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
					UIApplication.MainLoop.Send(() => app.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary()));
					DeviceConsole.Run(new StringReader(commands), output);
					Assert.True(loop.Join(5000));
					if (between != null) {
						between(app, office);
						loop = StartMainLoop();
						DeviceConsole.Run(new StringReader(more), output);
						Assert.True(loop.Join(5000));
					}
				} finally {
					// the session ends, its traffic with it; the store is the one of the tests' home again
					if (app?.Session != null) {
						if (!loop.IsAlive)
							loop = StartMainLoop();
						app.Session.LogOff(false, false);
						UIApplication.MainLoop.Post(UIApplication.MainLoop.Stop);
						loop.Join(5000);
					}
					store.SessionInfoList.InfoItems.Clear();
					store.SessionInfoList.InfoItems.AddRange(kept ?? Enumerable.Empty<SessionInfo>());
					store.LocalDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Sessions");
					if (Directory.Exists(folder))
						Directory.Delete(folder, true);
					configs.ServerUrl = null;
					Environment.SetEnvironmentVariable("WOB_IDIOM", null);
					File.Delete(file);
				}
			}
			return output.ToString();
		}

		/// <summary>A thread that runs the main loop, once it runs it.</summary>
		static Thread StartMainLoop()
		{
			var running = new ManualResetEventSlim();
			var loop = new Thread(() => {
				UIApplication.MainLoop.Post(running.Set);
				UIApplication.MainLoop.Run();
			});
			loop.Start();
			running.Wait();
			return loop;
		}

		[Theory]
		[InlineData("pad")]
		[InlineData("phone")]
		public void AfterTheLogOnTheHomeShowsTheDriversShiftAndRoute(string idiom)
		{
			var screen = Run(idiom, LogOn + "screen\n");

			Assert.Contains("[screen] " + typeof(DORBENO.Home.DORBENOHomeViewController).FullName, screen);
			Assert.Contains("label \"REST-N - Residual waste, north\"", screen);
			Assert.Contains("label \"Route Not Started\"", screen);
			Assert.Contains("button \"Log off\"", screen);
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
	}
}
