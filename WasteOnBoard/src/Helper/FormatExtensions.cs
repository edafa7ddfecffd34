using System;
using System.Globalization;

namespace WasteOnBoard
{
	/// <summary>
	/// Formatting helpers the screens call on strings and times.
	/// </summary>
	public static class FormatExtensions
	{
		/// <summary>string.Format with the invariant culture.</summary>
		public static string FormatInvariant(this string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}

		public static bool IsNotEmptyOrNull(this string value)
		{
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>The time in the given format, or an empty text when there is none.</summary>
		public static string DateTimeToTimeStr(this DateTime? time, CultureInfo culture, string format)
		{
			return time.HasValue ? time.Value.ToString(format, culture) : string.Empty;
		}
	}
}
