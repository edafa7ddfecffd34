// Stand-in for Xamarin.iOS: the MapKit member the GPS track screens (002 GpsTrack/) override: a map delegate is
// asked for the renderer of an overlay; one that gives none leaves the overlay undrawn.
namespace MapKit
{
	public partial class MKMapViewDelegate
	{
		public virtual MKOverlayRenderer OverlayRenderer(MKMapView mapView, IMKOverlay overlay) => null;
	}
}
