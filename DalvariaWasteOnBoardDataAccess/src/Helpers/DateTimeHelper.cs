using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.Helpers
{
	/// <summary>
	/// Produces timestamps in the ISO 8601 format below, with seven fractional digits and the zone
	/// offset.
	/// </summary>
	public static class DateTimeHelper
	{
		const string LogSource = "Dataacees DateTimeHelper";

		/// <summary>
		/// Date/time format, including timezone in ISO 8601
		/// format, using 7 decimal places for the fraction.
		/// </summary>
		public const string Iso8601TimeFormat = "yyyy-MM-ddTHH:mm:ss.fffffffzzz";

		public static string Iso8601LocalTime { get; }

		public static string Iso8601UtcTime { get; }
	}
}
