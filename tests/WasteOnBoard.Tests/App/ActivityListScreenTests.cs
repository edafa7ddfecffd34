using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Activity;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	public class ActivityListScreenTests
	{
		[Fact]
		public void TheStoryboardMakesTheActivitiesTab()
		{
			var list = UIStoryboard.FromName("WasteOnBoard", null).InstantiateViewController("ActivityRecorderListViewController");
			Assert.IsType<ActivityRecorderListViewController>(list);
			Assert.IsAssignableFrom<UITableView>(list.View);
		}

		static string Row(UITableView table, int section, int row) =>
			table.Source.GetCell(table, NSIndexPath.FromRowSection(row, section)).TextLabel.Text;

		static void Select(UITableView table, int section, int row) =>
			table.Source.RowSelected(table, NSIndexPath.FromRowSection(row, section));

		static UITextField Field(UIView view, string placeholder) =>
			view.Subviews.OfType<UITextField>().FirstOrDefault(f => f.Placeholder == placeholder) ?? view.Subviews.Select(v => Field(v, placeholder)).FirstOrDefault(f => f != null);

		/// <summary>
		/// The tab offers the activities; a refuel started shows its detail, takes its litres, ends from the
		/// tab and is listed; the break it offers starts and ends the driver's break. The stand-in hears each.
		/// </summary>
		[Fact]
		public void ARefuelAndABreakAreStartedAndEndedFromTheTabAndTheRefuelIsListed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				session.TryStartRoute(session.Routes[0]);
				new AppDelegateCommon().Session = session;
				var list = new ActivityRecorderListViewController(session);
				var nav = new UINavigationController(list);
				var table = list.TableView;
				Assert.Equal(new[] { "Start: Refuel the truck", "Start: Repair", "Start: Service", "Start: Break", "Start: Waiting" },
					Enumerable.Range(0, (int)table.Source.RowsInSection(table, 0)).Select(r => Row(table, 0, r)));

				Select(table, 0, 0);
				var detail = Assert.IsType<ActivityRecorderDetailViewController>(nav.TopViewController);
				var refuel = Assert.IsType<RefuellingActivity>(detail.Activity);
				var litres = Field(detail.View, "Litres");
				litres.Text = "85";
				litres.SendActionForControlEvents(UIControlEvent.EditingChanged);
				nav.PopViewController(false);
				Assert.Equal("End: Refuel the truck", Row(table, 0, 0));

				Select(table, 0, 0);
				Assert.Equal(ActivityState.Ended, refuel.CurrentState);
				Assert.Equal(1, (int)table.Source.RowsInSection(table, 1));
				Assert.Equal("Refuel the truck", Row(table, 1, 0));

				Select(table, 0, 3);
				Assert.True(session.DriversTeam.DriverInBreak);
				Assert.Equal("End: Break", Row(table, 0, 0));
				Select(table, 0, 0);
				Assert.False(session.DriversTeam.DriverInBreak);

				((DcsSessionDal)session.SessionDal).Flush();
				var lines = printed.ToString();
				Assert.Contains("truck 12 -> 120 StartFuelingMessage ROUTE_UNIQUE_ID=5002", lines);
				Assert.Contains("121 EndRefuelingMessage", lines);
				Assert.Contains("LITRES=85", lines);
				Assert.Contains("truck 12 -> 122 StartBreakMessage", lines);
				Assert.Contains("truck 12 -> 123 EndBreakMessage", lines);
			}
		}
	}
}
