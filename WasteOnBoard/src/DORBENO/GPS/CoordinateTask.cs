/*
 * Turns a latitude and longitude into an address string through MapKit's reverse geocoder, and
 * wraps the delegate callbacks in a Task. GetAddress creates a TaskCompletionSource, and
 * DeoCodeCoordinate starts a geocoder whose delegate forwards either the placemark name or the
 * error description. Each callback first runs the caller's action and then completes the task.
 */
using System;
using System.Threading.Tasks;
using CoreLocation;
using Foundation;
using MapKit;

namespace WasteOnBoard.DORBENO.GPS
{
    public class CoordinateTask : ICoordinateTask
    {
        /// <summary>
        /// Holds the latest geocoder. Each request replaces it, so one instance refers only to its
        /// most recent lookup.
        /// </summary>
        private MKReverseGeocoder _geoCoder;

        public CoordinateTask()
        {
        }

        public Task<string> GetAddress(double lat, double lng)
        {
            // Passes no-op callbacks, so the result arrives only through the task.
            return GetAddress(lat, lng, found => { }, error => { });
        }

        /// <summary>
        /// The task ends with the address found, or faults with the geocoder's error text.
        /// </summary>
        public Task<string> GetAddress(double lat, double lng, Action<string> onFound, Action<string> onError)
        {
            // TrySetResult and TrySetException are used so that a second delegate callback does
            // nothing to a task that is already complete.
            var result = new TaskCompletionSource<string>();
            DeoCodeCoordinate(lat, lng,
                found => { onFound(found); result.TrySetResult(found); },
                error => { onError(error); result.TrySetException(new Exception(error)); });
            return result.Task;
        }

        private void DeoCodeCoordinate(double lat, double lng, Action<string> onFound, Action<string> onError)
        {
            _geoCoder = new MKReverseGeocoder(new CLLocationCoordinate2D(lat, lng));
            _geoCoder.Delegate = new MyReverseGeocoderDelegate(found => onFound(found), error => onError(error));
            _geoCoder.Start();
        }

        private class MyReverseGeocoderDelegate : MKReverseGeocoderDelegate
        {
            private readonly Action<string> _onFound;
            private readonly Action<string> _onError;

            public MyReverseGeocoderDelegate(Action<string> onFound, Action<string> onError)
            {
                _onFound = onFound;
                _onError = onError;
            }

            public override void FailedWithError(MKReverseGeocoder geocoder, NSError error)
            {
                // GetAddress wraps this text in a plain Exception, so awaiting the task throws
                // with the geocoder's message.
                _onError(error.LocalizedDescription);
            }

            public override void FoundWithPlacemark(MKReverseGeocoder geocoder, MKPlacemark placemark)
            {
                // The result is the placemark's Name, not a composed full address.
                _onFound(placemark.Name);
            }
        }
    }
}
