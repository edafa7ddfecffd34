using CoreLocation;
using Dalvaria.WasteOnBoard.Model.Location;
using MapKit;

namespace WasteOnBoard.Map.Wrappers
{
	/// <summary>
	/// How far (in metres) a position may lie from a line and still count as on it.
	/// </summary>
	public struct MKPolylineResolution
	{
		public double Meters;

		public static explicit operator MKPolylineResolution(double meters)
		{
			return new MKPolylineResolution { Meters = meters };
		}
	}

	public static class MKPolylineTrim
	{
		/// <summary>
		/// The part of the line from its start up to the position, or null when the position is
		/// farther than the resolution from every segment of the line.
		/// </summary>
		public static MKPolyline Trim(this MKPolyline line, CLLocationCoordinate2D position, MKPolylineResolution resolution)
		{
			var points = line.GetCoordinates(0, line.PointCount);
			int nearestSegment = -1;
			double nearest = resolution.Meters;
			for (int i = 0; i + 1 < points.Length; i++)
			{
				var from = new LocationData(points[i].Latitude, points[i].Longitude);
				var to = new LocationData(points[i + 1].Latitude, points[i + 1].Longitude);
				var at = new LocationData(position.Latitude, position.Longitude);
				double along;
				double distance = GpsUtil.DistanceFromLineToPoint(from.Latitude, from.Longitude, to.Latitude, to.Longitude, at.Latitude, at.Longitude, out along);
				// Off either end of the segment the nearest point is that end.
				if (along < 0)
					distance = GpsUtil.DistanceBetweenPointsApproximately(from, at);
				else if (along > GpsUtil.DistanceBetweenPointsApproximately(from, to))
					distance = GpsUtil.DistanceBetweenPointsApproximately(to, at);
				if (distance <= nearest)
				{
					nearest = distance;
					nearestSegment = i;
				}
			}
			if (nearestSegment < 0)
				return null;

			var driven = new CLLocationCoordinate2D[nearestSegment + 2];
			System.Array.Copy(points, driven, nearestSegment + 1);
			driven[nearestSegment + 1] = position;
			return MKPolyline.FromCoordinates(driven);
		}
	}
}
