/*
 * Gathers a run of track points of one activity type and keeps the latitude and longitude box that
 * bounds them, with a count of points added.
 */
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	public class PointGroup
	{
		public string Name;
		ActivityType m_actionType;
		public double MinLat;
		public double MaxLat;
		public double MinLong;
		public double MaxLong;
		public int PointCount;
		public int PointCountAfterReduction;


		public PointGroup()
		{
			Reset();
		}

		public ActivityType ActivityType
		{
			get { return m_actionType; }
			set { m_actionType = value; }
			
		}

		public void Reset()
		{
			// Mins start at MaxValue and maxes at MinValue so the first added point sets all four
			// bounds. Until a point is added, the box is inverted, with each minimum above its
			// maximum.
			this.MinLat = this.MinLong = double.MaxValue;
			this.MaxLat = this.MaxLong = double.MinValue;
			PointCount = PointCountAfterReduction = 0;
		}

		public void AddPoint(GpsPoint p)
		{
			// Example: points at latitude -33.9 and then -33.8 give MinLat -33.9 and MaxLat -33.8.
			// Only PointCount is raised here; Track's turn generation raises
			// PointCountAfterReduction.
			if (p.Location.Latitude > MaxLat)
				MaxLat = p.Location.Latitude;
			if (p.Location.Latitude < MinLat)
				MinLat = p.Location.Latitude;
			if (p.Location.Longitude > MaxLong)
				MaxLong = p.Location.Longitude;
			if (p.Location.Longitude < MinLong)
				MinLong = p.Location.Longitude;
			PointCount++;
		}
	}
}
