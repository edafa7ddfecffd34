/*
 * Feeds CoreLocation fixes into the shared location provider. A nested delegate receives the
 * CoreLocation callbacks and passes each fix to UpdateLocation. That method turns the fix into
 * LocationData and assigns it to Location, so the base class's mileage, moving or stopped check
 * and update event run for every fix. Turning Enabled on or off starts or stops CoreLocation
 * updates, and no fix arrives until Enabled is set to true.
 */
using System;
using CoreLocation;
using Foundation;
using System.Diagnostics;

using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Location
{
    public partial class LocationProvideriOS : LocationProvider
    {
        private readonly CLLocationManager _locationManager;

		public LocationProvideriOS()
		{
			_locationManager = new CLLocationManager();
            // The delegate holds this provider so its callbacks can reach the private
            // UpdateLocation.
            _locationManager.Delegate = new MyLocationManagerDelegate(this);

            // Whether location services are on is only logged; the manager is created and the
            // source set either way.
            if (CLLocationManager.LocationServicesEnabled)
            {
                Logger.Info("LocationProvideriOS", "LocationServicesEnabled : " + CLLocationManager.LocationServicesEnabled);
            }
            else
            {
                Logger.Warn("LocationProvideriOS", "LocationServicesEnabled : " + CLLocationManager.LocationServicesEnabled);
            }

            Source = LocationServiceSource.Gps;
        }

        private void UpdateLocation(CLLocation location)
        {
            // CoreLocation marks an unusable fix with a negative horizontal accuracy, so such a
            // fix goes to the else branch.
            if (location != null && location.HorizontalAccuracy >= 0)
            {
                Location = new LocationData
                {
                    Latitude = location.Coordinate.Latitude,
                    Longitude = location.Coordinate.Longitude,
                    Time = FromNSDate(location.Timestamp),
                    Speed = location.Speed,
					VerticalAccuracy = location.VerticalAccuracy,
                    HorizontalAccuracy = location.HorizontalAccuracy
                };

                Logger.Debug("LocationProvideriOS", "Location Updated: {0}", Location.Latitude, Location.Longitude);
            }
            else
            {
                // An unusable fix is still assigned, as a LocationData that carries only the
                // current UTC time. The error is raised after the base class has handled that
                // assignment.
                Location = new LocationData()
                {
                    Time = DateTime.UtcNow
                };

                Logger.Warn("LocationProvideriOS", "Location is invalid");
                OnErrorOccured(new InvalidOperationException("Location Part is null or invalid"));
            }
        }

        /// <summary>
        /// CoreLocation times are NSDates; the location data holds a DateTime.
        /// </summary>
        static DateTime FromNSDate(NSDate date)
        {
            // Uses the explicit NSDate to DateTime conversion that the Xamarin bindings provide.
            return (DateTime)date;
        }

        protected override void OnEnabledChanged()
        {
            if (Enabled)
            {
                _locationManager.StartUpdatingLocation();
            }
            else
            {
                _locationManager.StopUpdatingLocation();
            }
        }


        class MyLocationManagerDelegate : CLLocationManagerDelegate
        {
            private readonly LocationProvideriOS _provider;

            public MyLocationManagerDelegate(LocationProvideriOS provider)
            {
                _provider = provider;
            }

            public override void UpdatedHeading(CLLocationManager manager, CLHeading newHeading)
            {
                Logger.Debug("LocationProvideriOS", "iOS Heading Updated: {0}, {1} : {2}", newHeading.HeadingAccuracy,
                    newHeading.MagneticHeading, newHeading.TrueHeading);
            }

            public override void Failed(CLLocationManager manager, NSError error)
            {
                // A failure is only logged here. OnErrorOccured is not called, so ErrorOccured
                // subscribers are not told of it.
                Logger.Debug("LocationProvideriOS", "iOS Location Failed: {0}", error);
            }

            public override void UpdatedLocation(CLLocationManager manager, CLLocation newLocation,
                CLLocation oldLocation)
            {
                // This older single-fix callback forwards only the new location; the old one is
                // ignored.
                _provider.UpdateLocation(newLocation);
            }

            public override void LocationsUpdated(CLLocationManager manager, CLLocation[] locations)
            {
                if (locations.Length > 0)
                {
                    // CoreLocation orders a batch by time, so only the last and most recent fix is
                    // used. The earlier fixes are dropped and add nothing to the mileage.
                    _provider.UpdateLocation(locations[locations.Length - 1]);
                }
            }
        }
    }
}
