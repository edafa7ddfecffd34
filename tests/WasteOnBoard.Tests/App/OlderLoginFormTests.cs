using System;
using System.IO;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Util;
using UIKit;
using WasteOnBoard.Home;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class OlderLoginFormTests
	{
		class App : AppDelegateCommon
		{
		}

		/// <summary>
		/// The home screen's log-off with no session puts the older login form in its tab; driven through the
		/// screen's commands against the back-office stand-in, a wrong PIN shows the refusal, then the right one
		/// logs on with the first route picked and the app goes on with that session's jobs.
		/// </summary>
		[Fact]
		public void TheHomeLogOffShowsTheOlderFormAWrongPinIsRefusedAndItsLogOnGivesTheAppTheRoutesJobs()
		{
			var printed = new StringWriter();
			var configs = ConfigManager.Instance.Configs;
			var previousUrl = configs.ServerUrl;
			var previousWindow = UIApplication.SharedApplication.KeyWindow;
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				configs.ServerUrl = office.Url;
				var loop = new CancellationTokenSource();
				var started = new ManualResetEventSlim();
				App app = null;
				// The app is made on the main loop's thread, which gets the main thread's context.
				UIApplication.MainLoop.Post(() =>
				{
					app = new App();
					typeof(DeviceConsole).GetMethod("Clear", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
					var window = new UIWindow { RootViewController = new UINavigationController(new HomeViewController()) };
					window.MakeKeyAndVisible();
					started.Set();
				});
				var main = new Thread(() => UIApplication.MainLoop.Run(loop.Token));
				main.Start();
				try
				{
					Assert.True(started.Wait(5000));
					var output = new StringWriter();
					DeviceConsole.Run(new StringReader(string.Join("\n", "screen", "tap btnLogOff", "type driverId 7", "type driverPin 9999", "type truckNum 12",
						"tap loginButton", "wait 3", "screen", "type driverPin 1234", "tap loginButton", "wait 3", "tap Done", "wait 3", "screen")), output);
					Assert.True(main.Join(5000));

					var screens = output.ToString().Split(new[] { "[screen]" }, StringSplitOptions.None);
					Assert.Contains("WasteOnBoard.Home.HomeViewController", screens[1]);
					Assert.Contains("statusMessage: label \"Wrong driver ID or PIN\"", screens[2]);
					Assert.Contains("WasteOnBoard.LoginView", screens[3]);
					Assert.Contains("statusMessage: label \"" + R.SouceGet("LoginViewLoggedOn") + "\"", screens[3]);
					Assert.Equal(new[] { "9001", "9002", "9003", "9004", "9005" }, app.Session.Jobs.Select(j => j.JobNumber));
					Assert.Contains("http log-on refused: Wrong driver ID or PIN", printed.ToString());
					Assert.Contains("http (no session) -> LOGIN", printed.ToString());
				}
				finally
				{
					loop.Cancel();
					configs.ServerUrl = previousUrl;
					previousWindow?.MakeKeyAndVisible();
				}
			}
		}
	}
}
