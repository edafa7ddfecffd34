using System;
using CoreLocation;
using MapKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using System.Linq;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	public class TurnInstructionOverlay : MKOverlay
	{
		Track m_gpsTrail;
		TrackReplayer m_trackReplayer;

		public TurnInstructionOverlay(Track gpsTrail, TrackReplayer replayer)
		{
			m_gpsTrail = gpsTrail;
			m_trackReplayer = replayer;
		}

		public Track GpsTrail
		{
			get{ return m_gpsTrail;}
		}

		public TrackReplayer TrackReplayer
		{
			get{ return m_trackReplayer;}
		}

		/// <summary>
		/// Empty trails give an empty rect.
		/// </summary>
		public override MKMapRect BoundingMapRect
		{
			get 
			{
				if (m_gpsTrail.Points.Count == 0)
					return new MKMapRect();

				double minLng = Double.MaxValue;
				double maxLng = Double.MinValue;
				double minLat = Double.MaxValue;
				double maxLat = Double.MinValue;

				foreach (var point in m_gpsTrail.Points)
				{
					minLat = Math.Min(minLat, point.Location.Latitude);
					maxLat = Math.Max(maxLat, point.Location.Latitude);
					minLng = Math.Min(minLng, point.Location.Longitude);
					maxLng = Math.Max(maxLng, point.Location.Longitude);
				}

				// Returns the box around the trail points, converted from coordinates to map points.
				var topLeft = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(maxLat, minLng));
				var bottomRight = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(minLat, maxLng));
				return new MKMapRect(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
			}
		}
	}
}
