/*
 * Holds one position fix: coordinates, optional altitude, speed, heading, accuracy, satellite
 * count, street, city, address and time. Measures that have not been set start as NaN or null
 * rather than zero.
 */
using System;

using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.Location
{
    [Serializable]
    public class LocationData
    {
        public double Latitude;
        public double Longitude;
        public double Altitude = Double.NaN;
        public double? Speed;
        public double Heading = Double.NaN;
        public double HorizontalAccuracy = Double.NaN;
        /// <summary>
        /// Unlike the other measures, vertical accuracy starts at 999 and not at NaN.
        /// </summary>
        public double VerticalAccuracy = 999;
        public int SatelliteCount = 0;
        public string StreetName = "";

        /// <summary>
        /// City name
        /// </summary>
        public string CityName;
        /// <summary>
        /// Address
        /// </summary>
        public string Address;

        public LocationData()
        { }

        public LocationData(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

		/// <summary>
		/// Gets if Either the Latitude or Longitude is NaN
		/// </summary>
		/// <value><c>true</c> if is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
        {
            get
            {
                // Latitude and longitude start at 0, not NaN, so a fix built without coordinates
                // still counts as valid. Only NaN or infinite values make it invalid.
                return !(Double.IsNaN(Latitude) || Double.IsInfinity(Latitude) || Double.IsNaN(Longitude) || Double.IsInfinity(Longitude));
            }
        }

        public DateTime Time { get; set; }
    }
}
