// Stand-in for Xamarin.iOS: MapKit's reverse geocoder as the DORBENO screens call it. There is no geocoding service
// here: a lookup finds a place only when one is fed (Resolve); otherwise it fails, as offline.
using System;
using CoreLocation;
using Foundation;

namespace MapKit
{
	public partial class MKReverseGeocoderDelegate : NSObject
	{
		public virtual void FailedWithError(MKReverseGeocoder geocoder, NSError error) { }
		public virtual void FoundWithPlacemark(MKReverseGeocoder geocoder, MKPlacemark placemark) { }
	}

	public partial class MKReverseGeocoder : NSObject
	{
		public MKReverseGeocoder(CLLocationCoordinate2D coordinate) { Coordinate = coordinate; }

		/// <summary>Feeds the lookup: the placemark for a coordinate, or null when none is known.</summary>
		public static Func<CLLocationCoordinate2D, MKPlacemark> Resolve { get; set; }

		public CLLocationCoordinate2D Coordinate { get; }
		public MKReverseGeocoderDelegate Delegate { get; set; }

		public void Start()
		{
			var placemark = Resolve?.Invoke(Coordinate);
			if (placemark != null)
				Delegate?.FoundWithPlacemark(this, placemark);
			else
				Delegate?.FailedWithError(this, new NSError(new NSString("MKErrorDomain"), 1));
		}
	}
}
