using System.IO;
using Dalvaria.WasteOnBoard.Model;
using System.Threading;
using UIKit;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TeamScreenTests
	{
		/// <summary>
		/// Shows the screen as the app's only one (nothing left on top of it) and carries out the console
		/// commands on it, with the main loop running; what the commands printed.
		/// </summary>
		internal static string Drive(UIViewController root, Session session, string commands)
		{
			var window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = root };
			new AppDelegateCommon { Session = session, Window = window };
			window.MakeKeyAndVisible();
			// the root appears at the main loop's first turn, before the commands
			var loop = MainLoopRun.Start();
			var output = new StringWriter();
			DeviceConsole.Run(new StringReader(commands), output);
			Assert.True(loop.Join(5000));
			return output.ToString();
		}

		/// <summary>
		/// The team screen driven as a user drives it, from the home's Team card (a double touch): a co-driver's
		/// number typed and added is confirmed by the back-office stand-in and gets its card; an unknown number is
		/// refused on the screen with its reason.
		/// </summary>
		[Fact]
		public void ACoDriverAddedIsConfirmedAndAnUnknownOneIsRefusedOnTheScreen()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				var output = Drive(new UINavigationController(new DORBENO.Home.DORBENOHomeViewController(session)), session,
					"doubletap Team\ntype \"Co-driver number\" 8\ntap Add\nscreen\ntype \"Co-driver number\" 99\ntap Add\nscreen\n");

				var screens = output.Split(new[] { "[navigation bar]" }, System.StringSplitOptions.None);
				Assert.Contains("[screen] " + typeof(DORBENO.Home.TeamInfoPopUp).FullName, screens[1]);
				Assert.Contains("label \"Ann Helper\"", screens[1]);
				Assert.Contains("btnAction: button \"Remove\"", screens[1]);
				Assert.Contains("[alert] \"Add co-driver\": Person 99 is not known", screens[1]);
				Assert.Equal(2, session.DriversTeam.QuantityValidDrivers);
				Assert.Contains("truck 12 -> 109 ShiftPersonOnMessage", printed.ToString());
				Assert.Contains("DRIVER_SEQUENCE=2 DRIVER_NUMBER=8", printed.ToString());
			}
		}
	}
}
