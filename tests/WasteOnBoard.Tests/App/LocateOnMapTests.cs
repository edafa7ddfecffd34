/*
 * Pushes a LocateOnMapController for a job with coordinates and checks that the map starts centred
 * on the job. It then fixes a known region so that a tap at three quarters of the width lands east
 * of the job. The tap must move the existing JobAnnotation rather than add another. The address
 * button, run inside AddJobGeocodingTests.WithGeocoder, fills FullAddress and adds a second
 * annotation for the place found.
 */
using System.Linq;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;
using MapKit;
using UIKit;
using WasteOnBoard.Map;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LocateOnMapTests
	{
		[Fact]
		public void TapMovesThePinAndFindAddressShowsThePlaceFound()
		{
			var job = new Job { JobNumber = "J7", GeoLatitude = 52.38, GeoLongitude = 4.895 };
			var controller = new LocateOnMapController { Job = job, Annotation = new JobAnnotation(job) };
			var view = controller.View;
			Shown.Navigation().PushViewController(controller, true);

			var map = view.Subviews.OfType<MKMapView>().Single();
			Assert.Equal(52.38, map.CenterCoordinate.Latitude, 6);
			// A span of 0.02 degrees around the job makes the tap's screen point convert to a
			// longitude predictably greater than 4.895.
			map.SetRegion(new MKCoordinateRegion(new CoreLocation.CLLocationCoordinate2D(52.38, 4.895), new MKCoordinateSpan(0.02, 0.02)), false);

			// a tap right of the centre moves the pin east, keeping the job number
			var tap = (UITapGestureRecognizer)map.GestureRecognizers.Last();
			tap.TapAt(new CGPoint(map.Bounds.Width * 0.75, map.Bounds.Height / 2));
			var pin = (JobAnnotation)map.Annotations.Single();
			Assert.Same(pin, controller.Annotation);
			Assert.Equal("J7", pin.Job.JobNumber);
			Assert.True(pin.Coordinate.Longitude > 4.895);

			// the place the geocoding stand-in finds nearest to the pin
			AddJobGeocodingTests.WithGeocoder(() => view.Subviews.OfType<UIButton>().First().SendActionForControlEvents(UIControlEvent.TouchUpInside));
			Assert.Equal("2 Mill Street, 1011 AB Northfield", controller.FullAddress);
			Assert.Equal(2, map.Annotations.Length);
		}
	}
}
