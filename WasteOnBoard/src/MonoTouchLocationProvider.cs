using System;
using CoreLocation;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Settings;
namespace WasteOnBoard
{
    /// <summary>
    /// Location provider backed by a single CLLocationManager; updates flow only while the base
    /// class reports Enabled. Each fix is published through the base class's Location, as
    /// LocationProvideriOS does.
    /// </summary>
    public class MonoTouchLocationProvider : LocationProvider
    {
        private CLLocationManager m_locationManager;
        private double m_compassHeading = Double.NaN;

        public MonoTouchLocationProvider()
        {
            // Do not change the LocationManager constructor as it can indirectly 
            // change the Start/Stop behavior of the class.
            m_locationManager = new CLLocationManager();
            // Distance filter and best accuracy are set before any Start call so the first fix
            // already honours them.
            m_locationManager.DistanceFilter = WobConfigFactory.Config.GpsTrack.StationaryDistanceThreshold;
            m_locationManager.DesiredAccuracy = CLLocation.AccuracyBest;
            m_locationManager.LocationsUpdated += LocationsUpdated;
            m_locationManager.UpdatedLocation += LocationUpdated;
            m_locationManager.UpdatedHeading += HeadingUpdated;
            m_locationManager.Failed += Failed;
            // The authorization request is only made on iOS 8 and later, where the API exists.
            if (UIDevice.CurrentDevice.CheckSystemVersion(8, 0))
            {
                m_locationManager.RequestWhenInUseAuthorization();
            }
        }

        private void UpdateLocation(CLLocation location)
        {
            // Background and auto-pause flags are set on every fix, before the null check, so they
            // apply even when the location is null.
            if (UIDevice.CurrentDevice.CheckSystemVersion(8, 0))
            {
                if (UIDevice.CurrentDevice.CheckSystemVersion(9, 0))
                    m_locationManager.AllowsBackgroundLocationUpdates = true;
                m_locationManager.PausesLocationUpdatesAutomatically = true;
            }
            // A null fix leaves the last known position, accuracy and altitude untouched.
            if (location == null)
                return;
            // Coordinates are narrowed to float, which keeps roughly six to seven significant
            // digits, e.g. 51.5073509 becomes about 51.50735.
            Location = new LocationData
            {
                Latitude = (float)location.Coordinate.Latitude,
                Longitude = (float)location.Coordinate.Longitude,
                HorizontalAccuracy = location.HorizontalAccuracy,

                Altitude = location.Altitude,
                VerticalAccuracy = location.VerticalAccuracy,
                Heading = m_compassHeading,
                Speed = location.Speed,
                Time = (DateTime)location.Timestamp
            };
        }

        /// <summary>
        /// Location and heading are started and stopped together, so toggling Enabled never leaves
        /// one running alone.
        /// </summary>
        protected override void OnEnabledChanged()
        {
            if (Enabled)
            {
                m_locationManager.StartUpdatingLocation();
                m_locationManager.StartUpdatingHeading();
            }
            else
            {
                m_locationManager.StopUpdatingLocation();
                m_locationManager.StopUpdatingHeading();
            }
        }

        /// <summary>
        /// The plural event is subscribed but has no handler body; positions come only through
        /// UpdatedLocation.
        /// </summary>
        private void LocationsUpdated(object sender, CLLocationsUpdatedEventArgs e)
        {
        }

        private void LocationUpdated(object sender, CLLocationUpdatedEventArgs e)
        {
            Console.WriteLine("AppLog : LocationUpdated " + e.NewLocation.Coordinate);
            UpdateLocation(e.NewLocation);
        }

        /// <summary>
        /// A true heading of exactly zero is treated as unavailable and falls back to magnetic, so
        /// due north reports the magnetic value. The heading goes with the next fix.
        /// </summary>
        private void HeadingUpdated(object sender, CLHeadingUpdatedEventArgs e)
        {
            if (e.NewHeading.TrueHeading > 0)
                m_compassHeading = e.NewHeading.TrueHeading;
            else
                m_compassHeading = e.NewHeading.MagneticHeading;
        }

        private void Failed(object sender, NSErrorEventArgs e)
        {
            Console.WriteLine("Error:" + e.Error.ToString());
        }
    }
}
