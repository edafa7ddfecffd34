// Stand-in for Xamarin.iOS: the device's GPS receiver. Every location manager the app makes hears the
// same receiver; a fix fed to the device (the console's `gps` command) goes to each manager that is
// updating, as the device would hand it to CoreLocation's delegate and events.
using System;
using System.Collections.Generic;
using Foundation;

namespace CoreLocation
{
	public partial class CLLocation
	{
		/// <summary>The direction of travel in degrees from north; negative when not known.</summary>
		public double Course { get; set; } = -1;
	}

	public partial class CLLocationManager
	{
		static readonly List<WeakReference<CLLocationManager>> managers = new List<WeakReference<CLLocationManager>>();
		static CLLocation lastFix;

		/// <summary>A new manager knows the device's last fix, however old, as iOS's location service does.</summary>
		public CLLocationManager()
		{
			lock (managers) {
				managers.Add(new WeakReference<CLLocationManager>(this));
				Location = lastFix;
			}
		}

		/// <summary>One fix of the device's GPS, taken now with an accuracy of 5 m, handed to every location manager.</summary>
		public static void FeedDevice(double latitude, double longitude, double speed, double course)
		{
			var fix = new CLLocation(new CLLocationCoordinate2D(latitude, longitude), 5, 10, speed, NSDate.Now) { Course = course };
			var listening = new List<CLLocationManager>();
			lock (managers) {
				lastFix = fix;
				managers.RemoveAll(m => !m.TryGetTarget(out _));
				foreach (var reference in managers)
					if (reference.TryGetTarget(out var manager))
						listening.Add(manager);
			}
			foreach (var manager in listening)
				manager.Feed(fix);
		}
	}
}
