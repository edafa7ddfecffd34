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
			var job = new Job { JobNumber = "J7", GeoLatitude = 51.5, GeoLongitude = -0.1 };
			var controller = new LocateOnMapController { Job = job, Annotation = new JobAnnotation(job) };
			var view = controller.View;
			Shown.Navigation().PushViewController(controller, true);

			var map = view.Subviews.OfType<MKMapView>().Single();
			Assert.Equal(51.5, map.CenterCoordinate.Latitude, 6);
			map.SetRegion(new MKCoordinateRegion(new CoreLocation.CLLocationCoordinate2D(51.5, -0.1), new MKCoordinateSpan(0.02, 0.02)), false);

			// a tap right of the centre moves the pin east, keeping the job number
			var tap = (UITapGestureRecognizer)map.GestureRecognizers.Last();
			tap.TapAt(new CGPoint(map.Bounds.Width * 0.75, map.Bounds.Height / 2));
			var pin = (JobAnnotation)map.Annotations.Single();
			Assert.Same(pin, controller.Annotation);
			Assert.Equal("J7", pin.Job.JobNumber);
			Assert.True(pin.Coordinate.Longitude > -0.1);

			MKReverseGeocoder.Resolve = c => new MKPlacemark { SubThoroughfare = "5", Thoroughfare = "Main St", PostalCode = "1234", Locality = "Town", Coordinate = c };
			try {
				var btnMyLocation = view.Subviews.OfType<UIButton>().Last();
				btnMyLocation.SendActionForControlEvents(UIControlEvent.TouchUpInside);
			} finally {
				MKReverseGeocoder.Resolve = null;
			}
			Assert.Equal("5 Main St, 1234 Town", controller.FullAddress);
			Assert.Equal(2, map.Annotations.Length);
		}
	}
}
