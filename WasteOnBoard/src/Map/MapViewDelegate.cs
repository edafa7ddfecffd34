/*
 * A map delegate that passes marker taps to the IMap given at construction. Selecting a marker
 * reports its job, or null for a marker that is not a job. Tapping a callout's accessory opens
 * that job's details.
 */
using MapKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;

namespace WasteOnBoard.Map
{
	class MapViewDelegate : MKMapViewDelegate
	{
		readonly IMap _map;

	    public MapViewDelegate (IMap controller)
		{
			_map = controller;
		}

		static private string ResusableId = null; // must be null, don't change this or marker colors are lost

		public override void CalloutAccessoryControlTapped (MKMapView mapView, MKAnnotationView view, UIKit.UIControl control)
		{
			_map.OnSwitchToJobDetail (((JobAnnotation) view.Annotation).Job); // Event SwitchToJobDetail is fired for MapViewController
		}

		public override void DidSelectAnnotationView (MKMapView mapView, MKAnnotationView view)
		{
			var annotation = view.Annotation as JobAnnotation;
			_map.OnJobSelected(annotation == null ? null : annotation.Job);
		}

	    #region GPS Trail

        private GpsTrailOverlayView m_gpsTrailOverlayView;

	    #endregion
	}
}
