using System;
using System.Reflection;
using System.Threading;
using UIKit;
using WasteOnBoard.DORBENO.Login;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class AppStartTests
	{

		/// <summary>
		/// On a phone Main picks the phone's delegate; the stand-in makes sellaLinRegular's registered class, launches it and the
		/// login screen comes up with its outlets from LoginViewController.xib (the iPad's start: LoginScreenConsoleTests).
		/// </summary>
		[Fact]
		public void MainStartsThePhonesAppOnTheLoginScreen()
		{
			const string delegateName = "AppDelegateIPhone";
			Environment.SetEnvironmentVariable("WOB_IDIOM", "phone");
			DataAccess.DcsLogOnTests.EndMade();
			var main = typeof(sellaLinRegular.Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			Exception failure = null;
			var app = new Thread(() => {
				try { main.Invoke(null, new object[] { new string[0] }); } catch (Exception e) { failure = e; }
			}) { IsBackground = true };
			app.Start();

			LoginViewController login = null;
			for (int i = 0; i < 400 && login == null && failure == null; i++) {
				Thread.Sleep(50);
				// the window this start made: its delegate is the one Main asked for
				var started = UIApplication.SharedApplication.Delegate as UIApplicationDelegate;
				var window = started?.GetType().Name == delegateName && started.Window == UIApplication.SharedApplication.KeyWindow ? started.Window : null;
				for (var vc = window?.RootViewController; vc != null && login == null; vc = vc.PresentedViewController)
					login = vc as LoginViewController;
			}
			UIApplication.MainLoop.Stop();
			Assert.True(app.Join(5000));
			Environment.SetEnvironmentVariable("WOB_IDIOM", null);

			Assert.Null(failure);
			Assert.NotNull(login);
			// the title is the English text of its key, from en.lproj/Localizable.strings beside the program
			Assert.Equal("Log in", login.Title);
			var appDelegate = UIApplication.SharedApplication.Delegate;
			Assert.Equal(delegateName, appDelegate.GetType().Name);
			Assert.Equal("sellaLinRegular", appDelegate.GetType().Assembly.GetName().Name);
			foreach (var outlet in new[] { "txtDriverID", "txtTruckID", "btnAction", "tvStatus" })
				Assert.NotNull(typeof(LoginViewController).GetProperty(outlet, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login));
		}

		/// <summary>
		/// A screen's labels inside its plain root view are translated (App/Translations.xml), also after a run's end
		/// saved the GPS track list (its serializer's code is generated).
		/// </summary>
		[Fact]
		public void TheLabelsInsideAScreensViewAreTranslated()
		{
			new Dalvaria.WasteOnBoard.Model.GpsTrack.TrackManager(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wob-texts-" + Guid.NewGuid().ToString("N"))).SaveTrackList();
			var label = new UILabel { Text = "Start" };
			var screen = new UIViewController();
			screen.View.AddSubview(label);

			Dalvaria.WasteOnBoard.Util.TextLocalizer.TranslateView(screen);

			Assert.Equal("Begin", label.Text);
		}
	}
}
