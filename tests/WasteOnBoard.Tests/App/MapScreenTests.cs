using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using MapKit;
using UIKit;
using WasteOnBoard.Map;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class MapScreenTests
	{
		[Fact]
		public void TheMapShowsAPinPerOpenJobAndHighlightsTheSelectedOne()
		{
			// The screen updates the map through InvokeOnMainThread: run it on a thread that runs the main loop.
			MainLoopRun.Run("map screen", () => {
				var session = new Session(FakeSessionDal.Create());
				var first = new Job { JobNumber = "J1", GeoLatitude = 51.5, GeoLongitude = -0.1 };
				var second = new Job { JobNumber = "J2", GeoLatitude = 51.6, GeoLongitude = -0.2 };
				session.Jobs.Add(first);
				session.Jobs.Add(second);

				var controller = new MapViewController { Session = session };
				var map = controller.View.Subviews.OfType<MKMapView>().Single();
				controller.ViewDidAppear(false);

				var pins = map.Annotations.OfType<JobAnnotation>().ToList();
				Assert.Equal(new[] { "J1", "J2" }, pins.Select(p => p.Job.JobNumber).OrderBy(n => n));
				Assert.Empty(map.SelectedAnnotations);
				Assert.Equal(4, controller.NavigationItem.RightBarButtonItems.Length);
				Assert.Contains(controller.NavigationItem.RightBarButtonItems, b => b.Title == "Total 0kg");

				session.SelectedJob = second;
				Assert.Equal("J2", ((JobAnnotation)map.SelectedAnnotations.Single()).Job.JobNumber);
			});
		}

		[Fact]
		public void DepotsAndFuelStopsShowUntilTheMapSettingsTurnThemOff()
		{
			MainLoopRun.Run("map layers", () => {
				var session = new Session(FakeSessionDal.Create());
				session.Jobs.Add(new Job { JobNumber = "J1", GeoLatitude = 52.38, GeoLongitude = 4.89 });
				session.Depots.Add(new Depot { Id = "D1", Name = "Depot West", Latitude = 52.39, Longitude = 4.85 });
				session.FuelStations.Add(new FuelStation { Id = "F1", Name = "Fuel East", Latitude = 52.35, Longitude = 4.91 });
				// the map and its settings tab share one settings object, as the iPad's delegate gives them
				var settings = new MapSettings("driver-map-test");
				settings.Retrieve(() => { });
				var controller = new MapViewController { Session = session, MapSettings = settings };
				var map = controller.View.Subviews.OfType<MKMapView>().Single();
				controller.ViewDidAppear(false);
				Assert.Single(map.Annotations.OfType<JobAnnotation>());
				Assert.Equal("D1", map.Annotations.OfType<DepotAnnotation>().Single().Depot.Id);
				Assert.Single(map.Annotations.OfType<FuelStationAnnotation>());

				var settingsScreen = new MapSettingsViewController { Settings = settings, Session = session };
				new UINavigationController(settingsScreen);
				var table = settingsScreen.View.Subviews.OfType<UITableView>().Single();
				Assert.Equal("Show depots", table.Source.GetCell(table, NSIndexPath.FromRowSection(0, 3)).TextLabel.Text);
				table.Source.RowSelected(table, NSIndexPath.FromRowSection(0, 3));

				Assert.False(settings.ShowDepots);
				Assert.Empty(map.Annotations.OfType<DepotAnnotation>());
				Assert.Single(map.Annotations.OfType<FuelStationAnnotation>());
			});
		}
	}
}
