using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.UILib.TruckList;
using Foundation;
using UIKit;
using WasteOnBoard.TruckList;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TruckListScreenTests
	{
		[Fact]
		public void DoneGoesToItsListenerAndCancelClosesTheListAndClearsTheSelection()
		{
			var group = new TruckGroup("North");
			var truck = new Truck();
			group.Trucks.Add(truck);
			var source = new TruckListDataSource(new List<TruckGroup> { group });
			var controller = new TruckListController { ShowDoneButton = true, ShowCancelButton = true, DataSource = source };
			// as the job detail's Reassign shows it: in a navigation controller presented
			var presenter = new UIViewController();
			presenter.PresentViewController(new UINavigationController(controller), false, null);

			source.RowSelected(new UITableView(), NSIndexPath.FromRowSection(0, 0));
			Assert.Same(truck, source.SelectedItem);

			var done = 0;
			controller.Done += (s, e) => done++;
			controller.NavigationItem.RightBarButtonItem.SendClicked();
			Assert.Equal(1, done);

			var cancelled = 0;
			controller.Cancelled += (s, e) => cancelled++;
			controller.NavigationItem.LeftBarButtonItem.SendClicked();
			Assert.Null(presenter.PresentedViewController);
			Assert.Equal(1, cancelled);
			Assert.Null(source.SelectedItem);
		}
	}
}
