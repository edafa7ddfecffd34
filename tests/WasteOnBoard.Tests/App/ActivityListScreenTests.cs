using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Activity;
using WasteOnBoard.Tests.Model;
using Xunit;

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

		[Fact]
		public void TheListShowsTheSessionsActivityAndItsDetailTurnsTheListOff()
		{
			var session = new Session(FakeSessionDal.Create());
			var refuel = new RefuellingActivity();
			session.CurrentActivity = refuel;
			var list = new ActivityRecorderListViewController(session);
			var nav = new UINavigationController(list);
			var table = list.TableView;

			Assert.Equal(1, (int)table.Source.RowsInSection(table, 0));
			Assert.Equal(refuel.Title, table.Source.GetCell(table, NSIndexPath.FromRowSection(0, 0)).TextLabel.Text);

			table.Source.RowSelected(table, NSIndexPath.FromRowSection(0, 0));
			var detail = Assert.IsType<ActivityRecorderDetailViewController>(nav.TopViewController);
			Assert.Same(refuel, detail.Activity);
			Assert.False(table.AllowsSelection);
		}
	}
}
