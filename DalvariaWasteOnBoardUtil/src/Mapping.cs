using System;

namespace Dalvaria.WasteOnBoard.Util
{
	public static class Mapping
	{
		//radius of earth in kilometers
		private const double earthrad = 6366.71;

		//degrees to radians conversion constant
		private const double degtorad = 0.017453292519943295;

		//earth's perimeter in kilometers
		private static double earthPerimeterInKm;

		static Mapping()
		{
			// 6366.71 × 2π ≈ 40003.2 km.
			earthPerimeterInKm = earthrad * 2 * Math.PI;
		}

		/// <summary>
		/// Correct input values so that they don't exceed 180 (or -180), do essentially modular arithmetic, perform 
		/// mirroring above the poles (e.g. reroute path across the pole; note this is a convex projection, beware!) 
		/// </summary>
		public static void ClampLatLong(ref double lat, ref double lng)
		{
			// Longitude wraps into [-180, 180] in steps of 360, e.g. 190 becomes -170.
			while (lng > 180)
				lng -= 360;
			while (lng < -180)
				lng += 360;

			// mirror points on latitude above 90 or below -90
			while (lat > 90)
			{
				// Crossing a pole mirrors latitude and moves longitude by 180, e.g. lat 100, lng
				// 10 becomes lat 80, lng -170.
				lat = 180 - lat;
				lng = (lng + 180 >= 180) ? (lng + 180 - 360) : lng + 180;
			}

			// mirror points on latitude above 90 or below -90
			while (lat < -90)
			{
				lat = -180 - lat;
				lng = (lng + 180 >= 180) ? (lng + 180 - 360) : lng + 180;
			}
		}

	}
}
