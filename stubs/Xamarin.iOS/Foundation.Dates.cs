// Stand-in for Xamarin.iOS: Foundation dates, time zones, locales and date formatters.
using System;
using System.Linq;

namespace Foundation
{
	public partial class NSDate : NSObject
	{
		readonly DateTime utc;
		public NSDate(DateTime value) { utc = value.ToUniversalTime(); }
		public static NSDate Now => new NSDate(DateTime.UtcNow);
		public static explicit operator NSDate(DateTime value) => new NSDate(value);
		public static explicit operator DateTime(NSDate value) => value.utc;
		public override bool Equals(object obj) => obj is NSDate d && d.utc == utc;
		public override int GetHashCode() => utc.GetHashCode();
		public override string ToString() => utc.ToString("u");
	}

	/// <summary>Formats dates in the local time zone with the current culture's patterns.</summary>
	public partial class NSDateFormatter : NSObject
	{
		public NSDateFormatterStyle DateStyle { get; set; }
		public NSDateFormatterStyle TimeStyle { get; set; }
		public NSFormattingContext FormattingContext { get; set; }

		public string StringFor(NSObject value)
		{
			if (!(value is NSDate date)) return null;
			var local = ((DateTime)date).ToLocalTime();
			var datePattern = new[] { "", "d", "MMM d, yyyy", "MMMM d, yyyy", "D" }[(int)DateStyle];
			var timePattern = new[] { "", "t", "T", "T", "T" }[(int)TimeStyle];
			return string.Join(" ", new[] { datePattern, timePattern }.Where(p => p.Length > 0).Select(p => local.ToString(p)));
		}
	}

	public enum NSDateFormatterStyle { None, Short, Medium, Long, Full }

	public enum NSFormattingContext { Unknown = 0, Dynamic = 1, Standalone = 2, ListItem = 3, BeginningOfSentence = 4, MiddleOfSentence = 5 }

	public partial class NSLocale : NSObject
	{
		/// <summary>The user's languages, most preferred first: the machine's UI language.</summary>
		public static string[] PreferredLanguages => new[] { System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName };
	}

	/// <summary>
	/// A time zone by name; the local one is the machine's.
	/// </summary>
	public partial class NSTimeZone : NSObject
	{
		public NSTimeZone(string name) { Name = name; }

		public string Name { get; }

		public static NSTimeZone LocalTimeZone => new NSTimeZone(TimeZoneInfo.Local.Id);
	}
}
