// Stand-in for Xamarin.iOS: CoreLocation: coordinates, locations, headings, placemarks and the location manager. The manager
// delivers nothing unless fed: Feed hands a fix to its delegate and events while updating is on.
using System;
using Foundation;

namespace CoreLocation
{
	/// <summary>Distances in metres.</summary>
	public static partial class CLLocationDistance
	{
		/// <summary>The largest distance there is.</summary>
		public static readonly double MaxDistance = double.MaxValue;
	}

	public partial struct CLLocationCoordinate2D
	{
		public CLLocationCoordinate2D(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	/// <summary>A location fix: keeps what it was made with.</summary>
	public partial class CLLocation : NSObject
	{
		public CLLocation(CLLocationCoordinate2D coordinate, double horizontalAccuracy, double verticalAccuracy, double speed, NSDate timestamp)
		{
			Coordinate = coordinate;
			HorizontalAccuracy = horizontalAccuracy;
			VerticalAccuracy = verticalAccuracy;
			Speed = speed;
			Timestamp = timestamp;
		}

		public CLLocationCoordinate2D Coordinate { get; }
		public double HorizontalAccuracy { get; }
		public double VerticalAccuracy { get; }
		public double Speed { get; }
		public NSDate Timestamp { get; }
	}

	public partial class CLLocation
	{
		/// <summary>Desired accuracy asking for the best the device can give.</summary>
		public static readonly double AccuracyBest = -1;

		public double Altitude { get; set; }
	}

	public partial class CLHeading : NSObject
	{
		public double HeadingAccuracy { get; set; }
		public double MagneticHeading { get; set; }
		public double TrueHeading { get; set; }
	}

	/// <summary>Place data for a coordinate: keeps what is set.</summary>
	public partial class CLPlacemark : NSObject
	{
		public string Name { get; set; }
		public string Thoroughfare { get; set; }
		public string SubThoroughfare { get; set; }
		public string Locality { get; set; }
		public string AdministrativeArea { get; set; }
		public string PostalCode { get; set; }
		public string CountryCode { get; set; }
	}

	public partial class CLLocationManagerDelegate : NSObject
	{
		public virtual void UpdatedHeading(CLLocationManager manager, CLHeading newHeading) { }
		public virtual void Failed(CLLocationManager manager, NSError error) { }
		public virtual void UpdatedLocation(CLLocationManager manager, CLLocation newLocation, CLLocation oldLocation) { }
		public virtual void LocationsUpdated(CLLocationManager manager, CLLocation[] locations) { }
	}

	public partial class CLLocationManager : NSObject
	{
		/// <summary>Location services are on unless a setting turns them off.</summary>
		public static bool LocationServicesEnabled { get; set; } = true;

		public CLLocationManagerDelegate Delegate { get; set; }

		public bool IsUpdatingLocation { get; private set; }

		public CLLocation Location { get; private set; }

		public void StartUpdatingLocation() => IsUpdatingLocation = true;

		public void StopUpdatingLocation() => IsUpdatingLocation = false;

		/// <summary>Feeds one fix, as the device would; ignored while updating is off.</summary>
		public void Feed(CLLocation location)
		{
			if (!IsUpdatingLocation)
				return;
			var oldLocation = Location;
			Location = location;
			Delegate?.LocationsUpdated(this, new[] { location });
			RaiseLocationEvents(location, oldLocation);
		}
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
}
