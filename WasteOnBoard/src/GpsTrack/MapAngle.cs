using CoreGraphics;
using CoreLocation;
using MapKit;

namespace WasteOnBoard.GpsTrack
{
	/// <summary>
	/// The part of the map a track is seen in: a centre and a radius around it. A zoom of 0 means
	/// no centre was set yet.
	/// </summary>
	public class MapAngle : MKOverlay
	{
		double m_latitude;
		double m_longitude;

		public float Zoom { get; private set; }

		public void SetCenter (double latitude, double longitude, float radiusKilometers)
		{
			m_latitude = latitude;
			m_longitude = longitude;
			Zoom = radiusKilometers;
			// about 111 km to a degree of latitude
			var span = radiusKilometers / 111.0;
			var topLeft = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (latitude + span, longitude - span));
			var bottomRight = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (latitude - span, longitude + span));
			BoundingMapRect = new MKMapRect (topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
		}

		/// <summary>
		/// The centre, moved by the given offset in degrees (width east, height north).
		/// </summary>
		public CLLocationCoordinate2D ConvertCenterFromCoordinateToCLLocationCoordinate2D (CGSize offset)
		{
			return new CLLocationCoordinate2D (m_latitude + (double) offset.Height, m_longitude + (double) offset.Width);
		}
	}
}
