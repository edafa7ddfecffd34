// Stand-in for Xamarin.iOS: MapKit annotations, annotation views, placemarks and the reverse geocoder. Annotations keep what
// is set. A lookup finds the place the geocoding service gives (MapKit.ReverseGeocoding.cs), else it fails.
using System.Linq;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	public interface IMKAnnotation
	{
		CLLocationCoordinate2D Coordinate { get; }
		string Title { get; }
		string Subtitle { get; }
	}

	public abstract partial class MKAnnotation : IMKAnnotation { }

	/// <summary>A map annotation: keeps the coordinate it is given.</summary>
	public abstract partial class MKAnnotation : NSObject
	{
		CLLocationCoordinate2D coordinate;

		public virtual CLLocationCoordinate2D Coordinate => coordinate;
		public virtual void SetCoordinate(CLLocationCoordinate2D value) => coordinate = value;
		public virtual string Title => null;
		public virtual string Subtitle => null;
	}

	/// <summary>The view that marks an annotation: keeps its callout views.</summary>
	public partial class MKAnnotationView : UIView
	{
		public virtual UIView LeftCalloutAccessoryView { get; set; }
	}

	public partial class MKAnnotationView
	{
		public MKAnnotationView() { }
		public MKAnnotationView(IMKAnnotation annotation, string reuseIdentifier) { Annotation = annotation; ReuseIdentifier = reuseIdentifier; }

		public virtual IMKAnnotation Annotation { get; set; }
		public string ReuseIdentifier { get; }
		public virtual bool Selected { get; set; }
		public virtual UIImage Image { get; set; }
	}

	public partial class MKPlacemark : CoreLocation.CLPlacemark
	{
	}

	/// <summary>A place found for a coordinate: an annotation at that coordinate.</summary>
	public partial class MKPlacemark : IMKAnnotation
	{
		public CLLocationCoordinate2D Coordinate { get; set; }
		public string Title => string.Join(" ", new[] { SubThoroughfare, Thoroughfare }.Where(s => !string.IsNullOrEmpty(s)));
		public string Subtitle => string.Join(" ", new[] { PostalCode, Locality }.Where(s => !string.IsNullOrEmpty(s)));
	}

	public partial class MKReverseGeocoder : NSObject
	{
		public MKReverseGeocoder(CLLocationCoordinate2D coordinate) { Coordinate = coordinate; }

		public CLLocationCoordinate2D Coordinate { get; }
		public MKReverseGeocoderDelegate Delegate { get; set; }

		public void Start()
		{
			var placemark = AskGeocodingService(Coordinate);
			if (placemark != null)
				Delegate?.FoundWithPlacemark(this, placemark);
			else
				Delegate?.FailedWithError(this, new NSError(new NSString("MKErrorDomain"), 1));
		}
	}

	public partial class MKReverseGeocoder
	{
		/// <summary>True from Start until the answer is given or the lookup is cancelled.</summary>
		public bool Querying { get; private set; }

		public void Cancel() => Querying = false;
	}

	public partial class MKReverseGeocoderDelegate : NSObject
	{
		public virtual void FailedWithError(MKReverseGeocoder geocoder, NSError error) { }
		public virtual void FoundWithPlacemark(MKReverseGeocoder geocoder, MKPlacemark placemark) { }
	}
}
