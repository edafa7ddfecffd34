/*
 * Converts a list of GPS points to a short text and back. EncodePoints rounds each point to whole
 * 1e-5 degrees and passes AppendValue the latitude and longitude steps from the previous point.
 * DecodePoints reads the steps back in pairs with NextValue and sums them. Both start from 0,0, so
 * the first pair holds the absolute position.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	/// <summary>
	/// Reads and writes tracks stored as encoded polylines: each coordinate is the difference to
	/// the one before, in 1e-5 degrees, written as 5-bit chunks offset by 63.
	/// </summary>
	public class TrackEncoder
	{
		public string EncodePoints(List<GpsPoint> points)
		{
			var encoded = new System.Text.StringBuilder();
			long lat = 0, lng = 0;
			foreach (var point in points)
			{
				long nextLat = (long)System.Math.Round(point.Location.Latitude * 1e5), nextLng = (long)System.Math.Round(point.Location.Longitude * 1e5);
				AppendValue(encoded, nextLat - lat);
				AppendValue(encoded, nextLng - lng);
				lat = nextLat;
				lng = nextLng;
			}
			return encoded.ToString();
		}

		static void AppendValue(System.Text.StringBuilder encoded, long value)
		{
			// Folds the sign into the lowest bit, then writes 5 bits per character, lowest first,
			// with 0x20 meaning more follow: 100 becomes 200, written as (32|8)+63, then 6+63.
			long rest = value < 0 ? ~(value << 1) : value << 1;
			while (rest >= 0x20)
			{
				encoded.Append((char)((0x20 | (rest & 0x1f)) + 63));
				rest >>= 5;
			}
			encoded.Append((char)(rest + 63));
		}

		public List<GpsPoint> DecodePoints(string encoded)
		{
			var points = new List<GpsPoint>();
			int index = 0, lat = 0, lng = 0;
			while (index < encoded.Length)
			{
				lat += NextValue(encoded, ref index);
				lng += NextValue(encoded, ref index);
				points.Add(new GpsPoint { Index = points.Count, Location = new LocationData(lat / 1e5, lng / 1e5) });
			}
			return points;
		}

		static int NextValue(string encoded, ref int index)
		{
			int result = 0, shift = 0, chunk;
			do
			{
				chunk = encoded[index++] - 63;
				result |= (chunk & 0x1f) << shift;
				shift += 5;
			} while (chunk >= 0x20 && index < encoded.Length);
			// Undoes the fold: an odd result is negative, so 5 gives ~2 = -3.
			return (result & 1) != 0 ? ~(result >> 1) : result >> 1;
		}
	}
}
