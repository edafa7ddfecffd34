// Stand-in for the iOS SDK members the DORBENO login screen uses (UIKit named colours, the date
// picker's time zone). Nothing is drawn; properties keep what is set.
using System;
using Foundation;

namespace UIKit
{
	public partial class UIColor
	{
		/// <summary>
		/// A colour from the app's asset catalogues; the stand-in's bundle ships none, so every
		/// name is unknown and gives null, as on iOS for a missing name.
		/// </summary>
		public static UIColor FromName(string name) => null;
	}

	public partial class UIDatePicker
	{
		public virtual NSTimeZone TimeZone { get; set; }
	}
}

namespace Foundation
{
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
