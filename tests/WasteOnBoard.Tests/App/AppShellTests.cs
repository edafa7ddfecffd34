using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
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
				AppDelegateCommon app = idiom == "phone" ? (AppDelegateCommon)new sellaLinRegular.AppDelegateIPhone() : new sellaLinRegular.AppDelegateIPad();
				configs.ServerUrl = office.Url;
				try {
					UIApplication.SharedApplication.Delegate = app;
					UIApplication.MainLoop.Post(() => app.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary()));
					var loop = new Thread(() => UIApplication.MainLoop.Run());
					loop.Start();
					DeviceConsole.Run(new StringReader(commands), output);
					Assert.True(loop.Join(5000));
					if (between != null) {
						between(app, office);
						loop = new Thread(() => UIApplication.MainLoop.Run());
						loop.Start();
						DeviceConsole.Run(new StringReader(more), output);
						Assert.True(loop.Join(5000));
					}
				} finally {
					configs.ServerUrl = null;
					Environment.SetEnvironmentVariable("WOB_IDIOM", null);
					File.Delete(file);
				}
			}
			return output.ToString();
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
