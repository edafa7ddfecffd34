using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using MapKit;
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
				session.FuelStations.Add(new FuelStation { Id = "F1", Name = "Harbour fuel", Latitude = 51.55, Longitude = -0.15 });
				// the app's session, which the job list shown from the map reads
				new AppDelegateCommon { Session = session };

				var controller = new MapViewController { Session = session };
				var map = controller.View.Subviews.OfType<MKMapView>().Single();

				var pins = map.Annotations.OfType<JobAnnotation>().ToList();
				Assert.Equal(new[] { "J1", "J2" }, pins.Select(p => p.Job.JobNumber).OrderBy(n => n));
				Assert.DoesNotContain(pins, p => map.ViewForAnnotation(p).Selected);
				Assert.Equal(4, controller.NavigationItem.RightBarButtonItems.Length);
				Assert.Contains(controller.NavigationItem.RightBarButtonItems, b => b.Title == "Total 0kg");

				session.SelectedJob = second;
				Assert.Equal("J2", map.Annotations.OfType<JobAnnotation>().Single(p => map.ViewForAnnotation(p).Selected).Job.JobNumber);

				// the map left and shown again still follows its settings
				controller.ViewDidDisappear(false);
				controller.ViewDidAppear(false);
				Assert.Single(map.Annotations.OfType<FuelStationAnnotation>());
				controller.MapSettings.ShowFuelStops = false;
				Assert.Empty(map.Annotations.OfType<FuelStationAnnotation>());
				// a later log-on's settings are the ones it follows
				var later = new MapSettings { ShowFuelStops = false };
				controller.MapSettings = later;
				later.ShowFuelStops = true;
				Assert.Single(map.Annotations.OfType<FuelStationAnnotation>());
			});
		}

		[Fact]
		public void ATrackGivenBeforeTheMapLoadsIsDrawnWhenItLoads()
		{
			MainLoopRun.Run("map track", () => {
				var track = new Track();
				track.AppendData(new GpsPoint { Location = new LocationData(52.0, 4.0) });
				var controller = new MapViewController { Session = new Session(FakeSessionDal.Create()), GpsTrack = track };
				try {
					var map = controller.View.Subviews.OfType<MKMapView>().Single();
					Assert.Single(map.Overlays.OfType<GpsTrailOverlay>());
				} finally {
					Device.CurrentGpsTrackChanged -= (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), controller, "DeviceOnCurrentGpsTrackChanged");
				}
			});
		}

		[Fact]
		public void TheRouteServiceGivesTheLegsTheMapDrawsBetweenTheRoutesJobs()
		{
			AddJobGeocodingTests.WithGeocoder(() => {
				using (var office = DataAccess.DcsLogOnTests.StartBackOffice(new System.IO.StringWriter())) {
					var session = DataAccess.DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
					var settings = new MapSettings("driver-route-test") { ShowPreDrivenRoutes = true };
					settings.Retrieve(() => { });
					var controller = new MapViewController { Session = session, MapSettings = settings };
					var map = controller.View.Subviews.OfType<MKMapView>().Single();
					var told = false;
					session.OnRouteTrailUpdate += (s, e) => told = true;

					// the map asks the session for the route's legs; they come from the route service
					var route = session.Routes[0];
					MainLoopRun.Until(() => told);
					Assert.Equal(new[] { "9101,9102", "9102,9103" }, route.WayPoints.Keys);
					// straight legs: the line the map draws for the route runs through the jobs
					var line = new WasteOnBoard.Map.Wrappers.RoutePolyLineWrapper(route);
					var school = session.Jobs.Single(j => j.JobNumber == "9101");
					Assert.Equal(4, line.Coordinates.Count);
					Assert.Equal(school.GeoLatitude, line.Coordinates[0].Latitude, 5);
					Assert.Equal(school.GeoLongitude, line.Coordinates[0].Longitude, 5);
					Assert.Equal(System.Math.Round(route.WayPoints["9101,9102"].Distance * 1000 / (30 / 3.6)), route.WayPoints["9101,9102"].DurationInSec, 0);

					// the routes turned off and on again in the map settings: the route's line is drawn again
					System.Func<bool> drawn = () => map.Overlays.OfType<WasteOnBoard.Map.Wrappers.RoutePolyLineWrapper>().Any();
					settings.ShowPreDrivenRoutes = false;
					Assert.False(drawn());
					settings.ShowPreDrivenRoutes = true;
					MainLoopRun.Until(drawn);
					Assert.True(drawn());
				}
			});
		}
	}
}
