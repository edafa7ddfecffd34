using System;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace Dalvaria.WasteOnBoard.Model.Location
{
	/// <summary>
	/// Distances (in metres) and headings (in degrees clockwise from north) between coordinates.
	/// </summary>
	public static class GpsUtil
	{
		const double EarthRadius = 6371000.0;
		const double MetersPerMile = 1609.344;

		static double Rad(double degrees)
		{
			return degrees * Math.PI / 180.0;
		}

		/// <summary>
		/// Great-circle distance.
		/// </summary>
		public static double DistanceBetweenPoints(LocationData a, LocationData b)
		{
			double dLat = Rad(b.Latitude - a.Latitude), dLon = Rad(b.Longitude - a.Longitude);
			double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
				+ Math.Cos(Rad(a.Latitude)) * Math.Cos(Rad(b.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(h)));
		}

		/// <summary>
		/// Flat-earth distance: cheap and close enough over a few kilometres.
		/// </summary>
		public static double DistanceBetweenPointsApproximately(LocationData a, LocationData b)
		{
			double x = Rad(b.Longitude - a.Longitude) * Math.Cos(Rad((a.Latitude + b.Latitude) / 2));
			double y = Rad(b.Latitude - a.Latitude);
			return Math.Sqrt(x * x + y * y) * EarthRadius;
		}

		/// <summary>
		/// Distance between two points in miles; longitude comes before latitude.
		/// </summary>
		public static double GetDistInMi(double lon1, double lat1, double lon2, double lat2)
		{
			return DistanceBetweenPoints(new LocationData(lat1, lon1), new LocationData(lat2, lon2)) / MetersPerMile;
		}

		/// <summary>
		/// Distance from point 3 to the line through points 1 and 2; distanceAlongLine is how far
		/// from point 1 the foot of the perpendicular lies, along the line.
		/// </summary>
		public static double DistanceFromLineToPoint(double lat1, double lon1, double lat2, double lon2, double lat3, double lon3, out double distanceAlongLine)
		{
			double cosLat = Math.Cos(Rad(lat1));
			double bx = Rad(lon2 - lon1) * cosLat * EarthRadius, by = Rad(lat2 - lat1) * EarthRadius;
			double px = Rad(lon3 - lon1) * cosLat * EarthRadius, py = Rad(lat3 - lat1) * EarthRadius;
			double length = Math.Sqrt(bx * bx + by * by);
			if (length == 0)
			{
				distanceAlongLine = 0;
				return Math.Sqrt(px * px + py * py);
			}
			distanceAlongLine = (px * bx + py * by) / length;
			return Math.Abs(px * by - py * bx) / length;
		}

		/// <summary>
		/// Initial heading from this location to another.
		/// </summary>
		public static double DirectionTo(this LocationData from, LocationData to)
		{
			double lat1 = Rad(from.Latitude), lat2 = Rad(to.Latitude), dLon = Rad(to.Longitude - from.Longitude);
			double y = Math.Sin(dLon) * Math.Cos(lat2);
			double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
			return (Math.Atan2(y, x) * 180.0 / Math.PI + 360.0) % 360.0;
		}

		/// <summary>
		/// The turn made at this location, arriving from previous and leaving with the given
		/// heading. The turn angle is positive to the right, in (-180, 180].
		/// </summary>
		public static TurnDirection InferTurnDirection(this LocationData current, LocationData previous, double exitHeading,
			out double angleFromPreviousBearingToCurrent, out double turnAngle, out double entryHeadingAngle, out double exitHeadingAngle)
		{
			entryHeadingAngle = previous.DirectionTo(current);
			exitHeadingAngle = exitHeading;
			angleFromPreviousBearingToCurrent = entryHeadingAngle;

			turnAngle = (exitHeadingAngle - entryHeadingAngle + 360.0) % 360.0;
			if (turnAngle > 180.0)
				turnAngle -= 360.0;

			double size = Math.Abs(turnAngle);
			if (size <= 15)
				return TurnDirection.Straight;
			if (size > 170)
				return TurnDirection.UTurn;
			bool right = turnAngle > 0;
			if (size <= 45)
				return right ? TurnDirection.SlightRight : TurnDirection.SlightLeft;
			if (size <= 135)
				return right ? TurnDirection.Right : TurnDirection.Left;
			return right ? TurnDirection.SharpRight : TurnDirection.SharpLeft;
		}
	}
}
