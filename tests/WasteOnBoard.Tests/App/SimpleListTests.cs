using System.Linq;
using Foundation;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class SimpleListTests
	{
		[Fact]
		public void ListShowsItsItemsAndATapFinishesWithThatRow()
		{
			var items = new[] {
				new SimpleListViewController.Item("North tip", "1 Quarry Rd", false),
				new SimpleListViewController.Item("South tip", "9 Dock St", true),
			};
			var list = new SimpleListViewController(items, 0);
			var nav = new UINavigationController(new UIViewController());
			nav.PushViewController(list, false);
			list.ViewWillAppear(false);

			Assert.False(nav.ToolbarHidden);
			Assert.Single(list.ToolbarItems);
			var table = list.View.Subviews.OfType<UITableView>().Single();
			Assert.Equal(2, (int)table.Source.RowsInSection(table, 0));
			var cell = table.Source.GetCell(table, NSIndexPath.FromRowSection(1, 0));
			Assert.Equal("South tip", cell.TextLabel.Text);
			Assert.Equal("9 Dock St", cell.DetailTextLabel.Text);

			int done = -1;
			list.Done += (s, e) => done = list.SelectedIndex;
			table.SendRowSelected(NSIndexPath.FromRowSection(1, 0));
			Assert.Equal(1, done);
		}
	}
}
