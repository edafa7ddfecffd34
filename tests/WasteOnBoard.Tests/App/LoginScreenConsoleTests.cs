using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Util;
using UIKit;
using WasteOnBoard.DORBENO.Login;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LoginScreenConsoleTests
	{
		/// <summary>
		/// The app started by Main on an iPad, its login screen driven as a user drives it, through the screen's commands:
		/// what is typed stands in its fields, its title, buttons and server type show their English texts (no key), its
		/// menu button opens the menu on top of it, and a menu option's page shows over it (the release notes without the
		/// settings).
		/// </summary>
		[Fact]
		public void TypingAndTheMenuButtonShowOnTheLoginScreen()
		{
			var previous = UIApplication.SharedApplication.Delegate;
			DataAccess.DcsLogOnTests.EndMade();
			// a session store of the app's own, empty: no crashed session of another test to recover, and the sessions
			// other tests left, still hooked to the tests' store, are saved there, not here
			var home = SessionManager.Instance;
			var folder = Path.Combine(Path.GetTempPath(), "wob-login-" + System.Guid.NewGuid().ToString("N"));
			AppShellTests.NewStore(folder);
			// the server type is written on the first login screen of a start, as in a new process
			typeof(LoginViewController).GetField("ServerSettingsModified", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
			var main = typeof(sellaLinRegular.Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			var app = new Thread(() => main.Invoke(null, new object[] { new string[0] })) { IsBackground = true };
			app.Start();
			LoginViewController login = null;
			for (int i = 0; i < 400 && login == null; i++) {
				Thread.Sleep(50);
				var started = UIApplication.SharedApplication.Delegate as UIApplicationDelegate;
				var root = started != previous ? started?.Window?.RootViewController : null;
				login = root as LoginViewController ?? root?.PresentedViewController as LoginViewController;
			}
			Assert.NotNull(login);
			// sellaLinRegular's delegate for the iPad
			Assert.Equal(typeof(sellaLinRegular.AppDelegateIPad), UIApplication.SharedApplication.Delegate.GetType());

			var output = new StringWriter();
			DeviceConsole.Run(new StringReader("type txtDriverID 7\ntype txtTruckID 12\ntap btnMenu\nscreen\ntap \"Release notes\"\nscreen\n"), output);
			Assert.True(app.Join(5000));
			AppShellTests.Singleton.SetValue(null, home);

			var screen = output.ToString();
			Assert.Contains("[screen] " + typeof(LoginViewController).FullName + " \"Log in\"", screen);
			Assert.Contains("btnMenu: button \"Menu\"", screen);
			Assert.Contains("lblServerType: label \"Conventional\"", screen);
			Assert.Contains("txtDriverID: text field \"7\"", screen);
			Assert.Contains("txtTruckID: text field \"12\"", screen);
			Assert.Contains("btnAction: button", screen);
			Assert.Contains("[action sheet] \"" + R.SouceGet("dialog_menu_title") + "\"", screen);
			Assert.Contains("button \"" + R.SouceGet("dialog_menu_option_about") + "\"", screen);
			Assert.Contains("[navigation bar] \"Release notes\"\n  bar button \"Action\"\n[screen]", screen);
			Assert.DoesNotMatch(AppShellTests.Key, screen);
		}

		/// <summary>
		/// The app started as a program of its own, pointed at the back office through its user defaults: the driver of
		/// two shifts cancels the route picker, and the app ends instead of hanging.
		/// </summary>
		[Fact]
		public void CancellingTheRoutePickerClosesTheApp()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-picker-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			using (var office = DataAccess.DcsLogOnTests.StartBackOffice(new StringWriter())) {
				var defaults = Path.Combine(folder, "userdefaults.txt");
				File.WriteAllText(defaults, "AppStarted=True\nServerUrl=" + System.Uri.EscapeDataString(office.Url) + "\nDeviceId=IPAD-1\n");
				var start = new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "sellaLinRegular.exe") + "\"") {
					UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
				start.EnvironmentVariables["HOME"] = folder;
				start.EnvironmentVariables["WOB_DEFAULTS"] = defaults;
				using (var app = Process.Start(start)) {
					var output = app.StandardOutput.ReadToEndAsync();
					var log = app.StandardError.ReadToEndAsync();
					app.StandardInput.Write("type txtTruckID 12\ntype txtDriverID 7\ntap btnAction\nwait 4\nscreen\ntap Cancel\nwait 60\nscreen\n");
					app.StandardInput.Flush();
					var ended = app.WaitForExit(30000);
					if (!ended)
						app.Kill();
					Assert.True(ended);
					Assert.Equal(0, app.ExitCode);
					Assert.Contains("picker *0 \"REST-N - Residual waste, north\"", output.Result);
					Assert.Contains("User closing app", log.Result);
				}
			}
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// The run date field's picker shows the date set before the field is first edited; on a phone its Done
		/// tells that the date is saved and closes it.
		/// </summary>
		[Fact]
		public void TheRunDatePickerShowsADateSetBeforeTheFirstEditAndOnAPhoneItsDoneSaves()
		{
			var type = typeof(LoginViewController).Assembly.GetType("WasteOnBoard.DateTimeTextFieldDelegate");
			var field = new UITextField();
			var runDate = (UITextFieldDelegate)Activator.CreateInstance(type, field);
			var date = new DateTime(2024, 3, 5, 7, 30, 0);

			type.GetProperty("SelectedDateTime").SetValue(runDate, date);
			Assert.Equal(date, (DateTime)((UIDatePicker)type.GetProperty("DatePicker").GetValue(runDate)).Date);

			var saved = 0;
			type.GetEvent("Saved").AddEventHandler(runDate, new EventHandler((s, e) => saved++));
			var root = new UIViewController();
			new AppDelegateCommon { Window = new UIWindow { RootViewController = root } };
			Environment.SetEnvironmentVariable("WOB_IDIOM", "phone");
			try {
				runDate.EditingStarted(field);
				Assert.NotNull(root.PresentedViewController);
				var picker = type.GetField("m_picker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(runDate);
				((UIBarButtonItem)picker.GetType().GetProperty("btnDone", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(picker)).SendClicked();
			} finally {
				Environment.SetEnvironmentVariable("WOB_IDIOM", null);
			}
			Assert.Equal(1, saved);
			Assert.Null(root.PresentedViewController);
		}
	}
}
