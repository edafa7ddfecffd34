/*
 * A serializable latitude/longitude pair behind the IGeoCoordinate interface, read and written
 * through two plain properties; the parameterless constructor leaves both values at 0.
 */
using System;
using PolylineEncoder.Pcl.Net.Models;

namespace Dalvaria.WasteOnBoard.DataAccess.DORBENO
{
	[Serializable]
    public class Coordinate : IGeoCoordinate
    {
		double _latitude;
		double _longitude;

		public Coordinate()
		{
		}

		public Coordinate(double latitude, double longitude)
		{
			_latitude = latitude;
			_longitude = longitude;
		}

		/// <summary>
		/// Decimal inputs become doubles, so any digits beyond double precision are rounded off.
		/// </summary>
		public Coordinate(decimal latitude, decimal longitude)
			: this((double)latitude, (double)longitude)
		{
		}

		public double Latitude
		{
			get { return _latitude; }
			set
			{
				_latitude = value;
			}
		}

		public double Longitude
		{
			get { return _longitude; }
			set
			{
				_longitude = value;
			}
		}
	}
}
