using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
using WasteOnBoard.DORBENO.Activity;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	public class ActivityListScreenTests
	{
		/// <summary>
		/// The tab driven through the console: a refuel started shows its detail, takes its litres, ends from the
		/// tab and is listed, and stays listed when a repair follows; the break it offers starts and ends the
		/// driver's break. The stand-in hears each.
		/// </summary>
		[Fact]
		public void ARefuelAndABreakAreStartedAndEndedFromTheTabAndTheRefuelIsListed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				session.TryStartRoute(session.Routes[0]);
				var output = TeamScreenTests.Drive(new UINavigationController(new ActivityRecorderListViewController(session)), session,
					"screen\nrow 0.0\ntype Litres 85\nscreen\nback\nrow 0.0\nrow \"Start: Break\"\nscreen\nrow \"End: Break\"\nscreen\nrow \"Start: Repair\"\nback\nrow 0.0\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				var screens = output.Split(new[] { "[navigation bar]" }, System.StringSplitOptions.None);
				Assert.Contains("0.0 label \"Start: Refuel the truck\"", screens[1]);
				Assert.Contains("0.3 label \"Start: Break\"", screens[1]);
				Assert.Contains("[screen] " + typeof(ActivityRecorderDetailViewController).FullName, screens[2]);
				Assert.Contains("0.0 label \"End: Break\"", screens[3]);
				Assert.Contains("1.0 label \"Refuel the truck\"", screens[4]);
				Assert.Contains("1.0 label \"Refuel the truck\"", screens[5]);
				Assert.Contains("1.1 label \"Repair\"", screens[5]);
				Assert.False(session.DriversTeam.DriverInBreak);
				var lines = printed.ToString();
				Assert.Contains("truck 12 -> 120 StartFuelingMessage ROUTE_UNIQUE_ID=5002", lines);
				Assert.Contains("121 EndRefuelingMessage", lines);
				Assert.Contains("ITEM_REFUELED=0 LITRES=85", lines);
				Assert.Contains("truck 12 -> 122 StartBreakMessage", lines);
				Assert.Contains("truck 12 -> 123 EndBreakMessage", lines);
			}
		}

		/// <summary>
		/// The break screen's cards built again (on a rotation) are on it once: the driver's card and the
		/// location card.
		/// </summary>
		[Fact]
		public void TheBreakScreensCardsBuiltAgainOnARotationAreShownOnce()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				new AppDelegateCommon { Session = session };
				var breaks = new WasteOnBoard.DORBENO.Break.BreakViewController();
				MainLoopRun.Run("rotation", () => { var view = breaks.View; breaks.WillAnimateRotation(UIInterfaceOrientation.LandscapeLeft, 0); });
				var output = TeamScreenTests.Drive(new UINavigationController(breaks), session, "screen\n");
				Assert.Equal(2, output.Split(new[] { "lblDriverNumber: label \"7 7\"" }, System.StringSplitOptions.None).Length);
				Assert.Equal(2, output.Split(new[] { "segmentBreakLocation:" }, System.StringSplitOptions.None).Length);
			}
		}

		/// <summary>
		/// The break screen left with its Back button no longer answers the team's breaks (a break started then
		/// reaches neither it nor the list it enables), and answers them again when it is shown again.
		/// </summary>
		[Fact]
		public void TheBreakScreenLeftWithBackAnswersTheTeamsBreaksOnlyWhileItShows()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				new AppDelegateCommon { Session = session };
				var breaks = new WasteOnBoard.DORBENO.Break.BreakViewController();
				var enabled = 0;
				breaks.SetEnableList(e => enabled++);
				var navigation = LeftWithBack(breaks, session);
				var driver = session.DriversTeam.ValidDrivers.First();
				enabled = 0;
				MainLoopRun.Run("a break while the screen is closed", () => session.DriversTeam.RegisterDriverBreakStarted(driver, System.DateTime.Now, null));
				Assert.Equal(0, enabled);

				MainLoopRun.Run("the screen again and a break", () => {
					navigation.PushViewController(breaks, false);
					enabled = 0;
					session.DriversTeam.RegisterDriverBreakEnded(driver, System.DateTime.Now, null);
				});
				Assert.Equal(1, enabled);
			}
		}

		/// <summary>
		/// The break screen left with its Back button leaves no location spinner on the screen it goes back to;
		/// shown again, it has its cards, once each, and its spinner again.
		/// </summary>
		[Fact]
		public void TheBreakScreenLeftWithBackLeavesNoSpinnerAndShowsItsCardsAgain()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				new AppDelegateCommon { Session = session };
				var breaks = new WasteOnBoard.DORBENO.Break.BreakViewController();
				var navigation = LeftWithBack(breaks, session);

				Assert.Equal(2, navigation.ViewControllers.Length);
				Assert.False(BigTed.BTProgressHUD.IsVisible);

				MainLoopRun.Run("the screen again", () => navigation.PushViewController(breaks, false));
				var output = TeamScreenTests.Drive(navigation, session, "screen\n");
				Assert.True(BigTed.BTProgressHUD.IsVisible);
				Assert.Equal(2, output.Split(new[] { "lblDriverNumber: label \"7 7\"" }, System.StringSplitOptions.None).Length);
				Assert.Equal(2, output.Split(new[] { "segmentBreakLocation:" }, System.StringSplitOptions.None).Length);
			}
		}

		/// <summary>The break screen pushed third on a navigation and left with its Back button.</summary>
		static UINavigationController LeftWithBack(WasteOnBoard.DORBENO.Break.BreakViewController breaks, Session session)
		{
			var navigation = new UINavigationController(new UIViewController());
			navigation.PushViewController(new UIViewController(), false);
			navigation.PushViewController(breaks, false);
			TeamScreenTests.Drive(navigation, session, "tap Back\n");
			return navigation;
		}
	}
}
