// Stand-in for Xamarin.iOS: the CoreLocation members the app's own location provider (002
// MonoTouchLocationProvider) calls. Properties keep what is set; the events are raised by Feed and
// FeedHeading, as the device would raise them.
using System;
using Foundation;

namespace CoreLocation
{
	public partial class CLLocation
	{
		/// <summary>Desired accuracy asking for the best the device can give.</summary>
		public static readonly double AccuracyBest = -1;

		public double Altitude { get; set; }
	}

	public class CLLocationsUpdatedEventArgs : EventArgs
	{
		public CLLocationsUpdatedEventArgs(CLLocation[] locations) { Locations = locations; }
		public CLLocation[] Locations { get; }
	}

	public class CLLocationUpdatedEventArgs : EventArgs
	{
		public CLLocationUpdatedEventArgs(CLLocation newLocation, CLLocation oldLocation)
		{
			NewLocation = newLocation;
			OldLocation = oldLocation;
		}
		public CLLocation NewLocation { get; }
		public CLLocation OldLocation { get; }
	}

	public class CLHeadingUpdatedEventArgs : EventArgs
	{
		public CLHeadingUpdatedEventArgs(CLHeading newHeading) { NewHeading = newHeading; }
		public CLHeading NewHeading { get; }
	}

	public partial class CLLocationManager
	{
		public double DistanceFilter { get; set; }
		public double DesiredAccuracy { get; set; }
		public bool AllowsBackgroundLocationUpdates { get; set; }
		public bool PausesLocationUpdatesAutomatically { get; set; }
		public bool IsUpdatingHeading { get; private set; }
		public bool WhenInUseAuthorizationRequested { get; private set; }

		public event EventHandler<CLLocationsUpdatedEventArgs> LocationsUpdated;
		public event EventHandler<CLLocationUpdatedEventArgs> UpdatedLocation;
		public event EventHandler<CLHeadingUpdatedEventArgs> UpdatedHeading;
		public event EventHandler<NSErrorEventArgs> Failed;

		public void RequestWhenInUseAuthorization() => WhenInUseAuthorizationRequested = true;

		public void StartUpdatingHeading() => IsUpdatingHeading = true;

		public void StopUpdatingHeading() => IsUpdatingHeading = false;

		/// <summary>Raises the location events for a fix fed to the manager.</summary>
		void RaiseLocationEvents(CLLocation location, CLLocation oldLocation)
		{
			LocationsUpdated?.Invoke(this, new CLLocationsUpdatedEventArgs(new[] { location }));
			UpdatedLocation?.Invoke(this, new CLLocationUpdatedEventArgs(location, oldLocation));
		}

		/// <summary>Feeds one heading, as the compass would; ignored while heading updates are off.</summary>
		public void FeedHeading(CLHeading heading)
		{
			if (!IsUpdatingHeading)
				return;
			Delegate?.UpdatedHeading(this, heading);
			UpdatedHeading?.Invoke(this, new CLHeadingUpdatedEventArgs(heading));
		}

		/// <summary>Reports a failure, as the device would.</summary>
		public void FeedError(NSError error)
		{
			Delegate?.Failed(this, error);
			Failed?.Invoke(this, new NSErrorEventArgs(error));
		}
	}
}
