// Stand-in for Xamarin.iOS: the device's GPS receiver. Every location manager the app makes hears the
// same receiver; a fix fed to the device goes to each manager that is updating, as the device would hand
// it to CoreLocation's delegate and events. The console's `gps LAT LON [SPEED] [COURSE]` feeds one fix
// (speed in m/s and course in degrees, unknown when left out); the numbers are taken as they are given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

		/// <summary>The console's gps command, added when the stand-in is loaded.</summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void AddGpsCommand()
		{
			UIKit.DeviceConsole.AddCommand("gps", args => {
				var numbers = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(a => double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : (double?)null).ToList();
				if (numbers.Count < 2 || numbers.Count > 4 || numbers.Contains(null)) {
					UIKit.DeviceConsole.Out.WriteLine("gps: LAT LON [SPEED] [COURSE], numbers (\"{0}\")", args);
					return;
				}
				FeedDevice(numbers[0].Value, numbers[1].Value, numbers.Count > 2 ? numbers[2].Value : -1, numbers.Count > 3 ? numbers[3].Value : -1);
			});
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

namespace System.Runtime.CompilerServices
{
	/// <summary>Marks a method the runtime calls when the assembly is loaded (the compiler's module initializer).</summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	sealed class ModuleInitializerAttribute : Attribute { }
}
