using System.IO;
using System.Threading;
using UIKit;
using WasteOnBoard.DORBENO.Team;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TeamScreenTests
	{
		/// <summary>
		/// The team screen driven as a user drives it: a co-driver's number typed and added is confirmed by the
		/// back-office stand-in and gets its card; an unknown number is refused on the screen with its reason.
		/// </summary>
		[Fact]
		public void ACoDriverAddedIsConfirmedAndAnUnknownOneIsRefusedOnTheScreen()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == Dalvaria.WasteOnBoard.Model.SessionStatus.NotYetKnown);
				var window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(new TeamController(session.DriversTeam)) };
				new AppDelegateCommon { Session = session, Window = window };
				window.MakeKeyAndVisible();
				var loop = new Thread(() => UIApplication.MainLoop.Run());
				loop.Start();
				var output = new StringWriter();
				DeviceConsole.Run(new StringReader("type \"Co-driver number\" 8\ntap Add\nscreen\ntype \"Co-driver number\" 99\ntap Add\nscreen\n"), output);
				Assert.True(loop.Join(5000));

				var screens = output.ToString().Split(new[] { "[navigation bar]" }, System.StringSplitOptions.None);
				Assert.Contains("label \"Ann Helper\"", screens[1]);
				Assert.Contains("btnAction: button \"Remove\"", screens[1]);
				Assert.Contains("[alert] \"Add co-driver\": Person 99 is not known", screens[1]);
				Assert.Equal(2, session.DriversTeam.QuantityValidDrivers);
				Assert.Contains("truck 12 -> 109 ShiftPersonOnMessage", printed.ToString());
			}
		}
	}
}
