// Stand-in for Xamarin.iOS: the CoreLocation members the app's location provider calls (002). A fed fix and heading
// reach the manager's events as well as its delegate; nothing arrives unless fed.
using System;
using Foundation;

namespace CoreLocation
{
	public partial class CLLocationsUpdatedEventArgs : EventArgs
	{
		public CLLocationsUpdatedEventArgs(CLLocation[] locations) { Locations = locations; }
		public CLLocation[] Locations { get; }
	}

	public partial class CLLocationUpdatedEventArgs : EventArgs
	{
		public CLLocationUpdatedEventArgs(CLLocation newLocation, CLLocation oldLocation) { NewLocation = newLocation; OldLocation = oldLocation; }
		public CLLocation NewLocation { get; }
		public CLLocation OldLocation { get; }
	}

	public partial class CLHeadingUpdatedEventArgs : EventArgs
	{
		public CLHeadingUpdatedEventArgs(CLHeading newHeading) { NewHeading = newHeading; }
		public CLHeading NewHeading { get; }
	}

	public partial class CLLocation
	{
		public const double AccuracyBest = -1;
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

		/// <summary>Tells the events of a fed fix (called by Feed).</summary>
		void RaiseLocation(CLLocation location, CLLocation previous)
		{
			LocationsUpdated?.Invoke(this, new CLLocationsUpdatedEventArgs(new[] { location }));
			UpdatedLocation?.Invoke(this, new CLLocationUpdatedEventArgs(location, previous));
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
