// Stand-in for Xamarin.iOS: Foundation's NSLocale as the model (004) uses it (NSDate is in Foundation.UILib.cs).
using System;

namespace Foundation
{
	public partial class NSLocale : NSObject
	{
		/// <summary>The user's languages, most preferred first: the machine's UI language.</summary>
		public static string[] PreferredLanguages => new[] { System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName };
	}
}
