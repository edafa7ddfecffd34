using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using MapKit;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	public partial class GpsTrailOverlay : MKOverlay
	{
		private Track m_gpsTrail;
		private TrackReplayer m_trackReplayer;
		private bool m_showTurnInstructions;
		private bool m_showCollectingPoints;
		private bool m_replayMode;
		private float m_minStopTimeInMinutes;

		/// <summary>
		/// Without a replayer, replay mode stays false, which changes the bounds computed below.
		/// </summary>
		public GpsTrailOverlay(Track gpsTrail){
			m_gpsTrail = gpsTrail;
			m_minStopTimeInMinutes = 3f;
		}

		public GpsTrailOverlay(Track gpsTrail, TrackReplayer replayer)
		{
			m_gpsTrail = gpsTrail;
			m_trackReplayer = replayer;
			m_showTurnInstructions = true;
			m_showCollectingPoints = false;
			m_replayMode = true;
			m_minStopTimeInMinutes = 3f;
		}

		public Track GpsTrail
		{
			get
			{
				return m_gpsTrail;
			}
		}

		public TrackReplayer TrackReplayer
		{
			get{
				return m_trackReplayer;
			}
		}

		public bool ShowTurnInstructions
		{
			set
			{
				m_showTurnInstructions = value;
			}
		}

		public bool ShowCollectingPoints
		{
			set
			{
				m_showCollectingPoints = value;
			}
		}

		public bool ShowActivity
		{
			set
			{
				m_replayMode = value;
			}
		}

		#region Overridden Properties and Methods

		// return area enclosing all of the points
		public override MKMapRect BoundingMapRect {
			get {
				// The bounds depend on the replay-mode flag, which ShowActivity sets.
				return m_gpsTrail.GetBoundingMapRect(m_replayMode);
			}
		}

		public float MinStopTimeInMinutes
		{
			set
			{
				m_minStopTimeInMinutes = value;
			}
		}

		/// <summary>
		/// The trail points drawn as events: turn instructions and collecting points as switched
		/// on, and stops of at least the minimum stop time.
		/// </summary>
		public IEnumerable<GpsPoint> Events
		{
			get
			{
				return m_gpsTrail.Points.Where(p => (m_showTurnInstructions && p.IsStreetIntersection)
					|| (m_showCollectingPoints && p.ActivityType == ActivityType.Job)
					|| p.StopTimeInMinute >= m_minStopTimeInMinutes);
			}
		}
		/// <summary>
		/// A pin for each event point of the trail.
		/// </summary>
		public IEnumerable<GpsPointAnnotation> GpsCoordinates
		{
			get { return Events.Select(p => new GpsPointAnnotation(p) { Data = p }); }
		}
		#endregion
	}
		
}
