/*
 * Converts between DateTime and seconds since the Unix epoch. ToEpoch first moves local times to
 * UTC, and ToUtcTime returns a UTC-kind DateTime with fractions kept.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// Times as seconds since 1970-01-01 UTC.
	/// </summary>
	public static class DateTimeEpochExtensions
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static double ToEpoch(this DateTime time)
		{
			return (time.ToUniversalTime() - Epoch).TotalSeconds;
		}

		public static DateTime ToUtcTime(this double epochSeconds)
		{
			return Epoch.AddSeconds(epochSeconds);
		}
	}
}
