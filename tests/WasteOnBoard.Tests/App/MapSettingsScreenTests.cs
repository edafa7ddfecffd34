/*
 * Opens the map settings with a GPS track already selected and taps row 0 of section 1. The
 * selection must become the empty string and Updated must fire exactly once. The Done button is
 * checked because ShowDoneButton is set.
 */
using System.Linq;
using Foundation;
using UIKit;
using WasteOnBoard.Map;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class MapSettingsScreenTests
	{
		[Fact]
		public void TappingTheRecordingRowShowsTheLiveTrackOnTheMap()
		{
			var settings = new MapSettings { MyGpsTrackSelectedId = "track-7" };
			var updates = 0;
			settings.Updated += (s, e) => updates++;
			var controller = new MapSettingsViewController { Settings = settings, ShowDoneButton = true };
			var navigation = new UINavigationController(controller);

			var table = controller.View.Subviews.OfType<UITableView>().Single();
			Assert.NotNull(controller.NavigationItem.RightBarButtonItem);

			// section 1 is My GPS trails, row 0 the track being recorded
			table.Source.RowSelected(table, NSIndexPath.FromRowSection(0, 1));

			Assert.Equal(string.Empty, settings.MyGpsTrackSelectedId);
			Assert.Equal(1, updates);
		}
	}
}
