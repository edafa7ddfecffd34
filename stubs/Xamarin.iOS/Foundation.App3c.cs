// Stand-in for Xamarin.iOS: the Foundation members the app's map screens (002 Map/) call.
using System;

namespace Foundation
{
	/// <summary>An event that carries an error.</summary>
	public class NSErrorEventArgs : EventArgs
	{
		public NSErrorEventArgs(NSError error) { Error = error; }
		public NSError Error { get; }
	}
}

namespace Foundation
{
	public partial class NSBundle
	{
		/// <summary>The value of the key in Localizable.strings; else the given value.</summary>
		public string LocalizedString(string key, string value) => LocalizedString(key, value, null);
	}
}
