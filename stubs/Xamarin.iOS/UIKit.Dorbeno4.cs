// Stand-in for the iOS SDK members the DORBENO login screen uses (UIKit named colours, the date
// picker's time zone, the device's vendor identifier, a web view's request). Nothing is drawn; properties keep what is set.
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

	public partial class UIDevice
	{
		const string VendorIdKey = "UIDevice.IdentifierForVendor";

		/// <summary>
		/// Made once for this machine and kept in the user defaults, so it stays the same between
		/// runs as on a device.
		/// </summary>
		public NSUuid IdentifierForVendor
		{
			get
			{
				var defaults = NSUserDefaults.StandardUserDefaults;
				if (defaults.StringForKey(VendorIdKey) == null)
					defaults.SetString(Guid.NewGuid().ToString().ToUpperInvariant(), VendorIdKey);
				return new NSUuid(defaults.StringForKey(VendorIdKey));
			}
		}
	}

	public partial class UIWebView
	{
		/// <summary>
		/// The page asked for last; nothing is loaded.
		/// </summary>
		public NSUrlRequest Request { get; private set; }

		public void LoadRequest(NSUrlRequest request) { if (Request != null) history.Push(Request); Request = request; }
	}

	public partial class UIDatePicker
	{
		public virtual NSTimeZone TimeZone { get; set; }
	}
}

namespace Foundation
{
	public partial class NSUrlRequest : NSObject
	{
		public NSUrlRequest(NSUrl url) { Url = url; }

		public NSUrl Url { get; }
	}

	public partial class NSUuid : NSObject
	{
		readonly Guid _value;

		public NSUuid() { _value = Guid.NewGuid(); }
		public NSUuid(string value) { _value = Guid.Parse(value); }

		public string AsString() => _value.ToString().ToUpperInvariant();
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
