/*
 * Describes one turn found on a track: its direction and angles, its place in the track, its
 * distance to the next point, and a completion flag that raises IsCompletedChanged.
 */
using System;


namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	public class TurnPoint
	{
		public string IntoStreet;
		public TurnDirection Direction;
		public double Angle;
		public double EntryHeadingAngle;
		public double ExitHeadingAngle;
		public int Index;

		//Location
		public int GpsPointIndex;
		public double Longitude;
		public double Latitude;

		public double DistanceToNextInKm;
		public bool IsSelected;
		bool m_isCompleted;

		public string DebugInfo;

		public PointGroup Group;

		public TurnPoint()
		{
		}

		public bool IsCompleted
		{
			set
			{
				// The event is raised only when the value actually changes, so setting the same
				// value twice notifies once.
				if (m_isCompleted != value)
				{
					m_isCompleted = value;
					OnIsCompletedChanged();
				}
			}
		}

		public event EventHandler IsCompletedChanged;

		void OnIsCompletedChanged()
		{
			var handler = IsCompletedChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
