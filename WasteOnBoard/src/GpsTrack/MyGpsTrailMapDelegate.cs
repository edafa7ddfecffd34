using MapKit;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;

namespace WasteOnBoard.GpsTrack
{
	/// <summary>
	/// A map delegate that draws a GPS trail: its overlay gets the trail renderer.
	/// </summary>
	public class MyGpsTrailMapDelegate : MKMapViewDelegate
	{
		readonly GpsTrailOverlay m_trail;

		public MyGpsTrailMapDelegate (GpsTrailOverlay trail)
		{
			m_trail = trail;
		}

		public override MKOverlayRenderer OverlayRenderer (MKMapView mapView, IMKOverlay overlay)
		{
			return overlay == m_trail ? new GpsTrailOverlayRenderer (m_trail) : base.OverlayRenderer (mapView, overlay);
		}
	}
}
