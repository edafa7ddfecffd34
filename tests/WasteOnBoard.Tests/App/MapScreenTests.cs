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
				// the app's session, which the job list shown from the map reads
				new AppDelegateCommon { Session = session };

				var controller = new MapViewController { Session = session };
				var map = controller.View.Subviews.OfType<MKMapView>().Single();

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
		public void TheRouteServiceGivesTheLegsTheMapDrawsBetweenTheRoutesJobs()
		{
			var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			port.Start();
			var prefix = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			var google = GoogleMaps.Program.Start(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "addresses.txt"), prefix);
			var service = Artem.Google.Net.GeoClient.ServiceUrl;
			Artem.Google.Net.GeoClient.ServiceUrl = prefix + "maps/api/geocode/xml";
			try {
				using (var office = DataAccess.DcsLogOnTests.StartBackOffice(new System.IO.StringWriter())) {
					var session = DataAccess.DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
					var settings = new MapSettings("driver-route-test") { ShowPreDrivenRoutes = true };
					settings.Retrieve(() => { });
					var controller = new MapViewController { Session = session, MapSettings = settings };
					var map = controller.View.Subviews.OfType<MKMapView>().Single();

					// the map asks the session for the route's legs; they come from the route service
					var route = session.Routes[0];
					var end = System.DateTime.Now.AddSeconds(10);
					while (route.WayPoints == null && System.DateTime.Now < end) {
						UIApplication.MainLoop.RunPending();
						System.Threading.Thread.Sleep(20);
					}
					Assert.Equal(new[] { "9101,9102", "9102,9103" }, route.WayPoints.Keys);
					// straight legs: the line the map draws for the route runs through the jobs
					var line = new WasteOnBoard.Map.Wrappers.RoutePolyLineWrapper(route);
					var school = session.Jobs.Single(j => j.JobNumber == "9101");
					Assert.Equal(4, line.Coordinates.Count);
					Assert.Equal(school.GeoLatitude, line.Coordinates[0].Latitude, 5);
					Assert.Equal(school.GeoLongitude, line.Coordinates[0].Longitude, 5);
					Assert.Equal(System.Math.Round(route.WayPoints["9101,9102"].Distance * 1000 / (30 / 3.6)), route.WayPoints["9101,9102"].DurationInSec, 0);
				}
			} finally {
				Artem.Google.Net.GeoClient.ServiceUrl = service;
				google.Stop();
			}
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
