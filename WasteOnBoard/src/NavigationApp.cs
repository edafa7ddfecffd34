/*
 * Starts driving directions to a coordinate by opening a Google Maps directions query as a URL,
 * and shows an error alert when the device cannot open it.
 */
using System.Globalization;
using CoreLocation;
using Foundation;
using MapKit;
using UIKit;

namespace WasteOnBoard
{
    static class NavigationApp
    {
        static readonly string LogSource = null;

        public static void Start (double lat, double lng, string address1)
        {
            string address3;
            
            if (string.IsNullOrWhiteSpace(address1))
                address3 = string.Format ("{0},{1}", lat.ToString(), lng.ToString());
            else
                address3 = lat + "," + lng + " (" + address1 + ")";

            // Forwards the coordinates and the first address line to the five-argument overload.
            Start (lat, lng, address1, null, null);
        }

        public static void Start (double lat, double lng, string address1, string address2, string address3)
        {
            // Start Navigation

            var googleMapQuery = string.Format(CultureInfo.InvariantCulture, "http://maps.google.com/maps?f=d&daddr={0},{1}&dirflg=d", lat, lng);
                       
            // The query was formatted with the invariant culture, so a latitude of 52.5 is written
            // "52.5" and not "52,5" on a device whose language uses decimal commas.
            var success = UIApplication.SharedApplication.OpenUrl (NSUrl.FromString (googleMapQuery));
            if (!success)
                MyUIHelper.AlertMessage("Error", "Not able to open google maps on this device");

        }
    }
}
