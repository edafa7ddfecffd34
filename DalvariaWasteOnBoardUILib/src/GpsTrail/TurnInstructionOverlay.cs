/*
 * A MapKit overlay that carries a track and its replayer for TurnInstructionPainter and reports
 * the map area they cover.
 */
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

		public override MKMapRect BoundingMapRect
		{
			get 
			{
				// An empty track yields an empty rect; otherwise the track computes its own
				// bounding rect.
				if (m_gpsTrail.Points.Count == 0)
					return new MKMapRect();

				// the box around the trail points, in map points
				return m_gpsTrail.GetBoundingMapRect(true);
			}
		}
	}
}
