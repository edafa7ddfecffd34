/*
 * Builds, for the navigation app currently chosen in NavigationManager, a display title, a deep
 * link to a destination and an App Store link in the device's preferred language. The constructor
 * does all the work once. It formats the coordinates in the invariant culture and chooses between
 * GPS and the address text. It clears the coordinates when NavigationManager reports them invalid,
 * then switches on the chosen app to fill Deeplink and Kind. The results are exposed as get-only
 * properties.
 */
using System;
using System.Globalization;
using Foundation;
using UIKit;
using Task = System.Threading.Tasks.Task;

namespace WasteOnBoard
{
    internal class NavigationHelper
    {
        public enum NavigationAppKind
        {
            None,
            Aponia,
            CoPilot,
            GeoByteUk,
            GoogleMaps,
            Here,
            NavFree,
            Navigon,
            MetroViewNz,
            MetroViewAu,
            Skobbler,
            SmartTruck,
            Sygic,
            Unknown,
            WazeInc
        };

        readonly string _language;

        public NavigationHelper(string title, double lat, double lng, string address1, string address2, string address3)
        {
            string deeplink;

            // The invariant culture keeps a decimal point, so 51.5 stays "51.5" and not "51,5",
            // which would break the comma-separated pair.
            var latitude = lat.ToString(CultureInfo.InvariantCulture);
            var longitude = lng.ToString(CultureInfo.InvariantCulture);
            var gps = latitude + "," + longitude;

            var destination = address1 + ", " + address2 + ", " + address3;
            // Coordinates win unless either one formats as exactly "0"; lat 0 with lng 4.9 gives
            // the address text instead.
            var gpsOrAddress = latitude != "0" && longitude != "0"
                                   ? gps
                                   : destination;

            // Runs after the choice above and overrides it; address1 is dropped and only address2
            // and address3 form the destination.
            if (NavigationManager.AreCoordinatesInvalid(lat, lng))
            {
                latitude = "";
                longitude = "";
                gps = "";
                destination = address2 + ", " + address3;
                gpsOrAddress = destination;
            }

            Title = NavigationManager.GetNavigationAppName(NavigationManager.NavigationApp);

            switch (NavigationManager.NavigationApp)
            {
                case NavigationManager.NavigationAppName.CoPilot:
                    deeplink = string.Format("copilot://?mode=DEMO&coordinate={0},{1}&apikey=YOUR_COPILOT_API_KEY&appname=Seldavio GO", latitude,
                                             longitude);
                    Kind = NavigationAppKind.CoPilot;
                    break;

                case NavigationManager.NavigationAppName.GoogleMaps:
                    deeplink = string.Format("https://maps.google.com/maps?daddr={0}", gpsOrAddress);
                    Kind = NavigationAppKind.GoogleMaps;
                    break;

                case NavigationManager.NavigationAppName.Here:
                    // Going through Uri lets AbsoluteUri escape characters such as spaces in an
                    // address before NSUrl receives the link.
                    var uri = new Uri(string.Format("here-route://" + gpsOrAddress));
                    deeplink = string.Format(uri.AbsoluteUri);
                    Kind = NavigationAppKind.Here;
                    break;

                case NavigationManager.NavigationAppName.Navigon:
                    // Navigon takes longitude first, the reverse of the CoPilot link.
                    deeplink = string.Format("navigon://coordinate/{0},{1}", longitude, latitude);
                    Kind = NavigationAppKind.Navigon;
                    break;

                case NavigationManager.NavigationAppName.Skobbler:
                    // Uses only the coordinate pair, never the address, so invalid coordinates
                    // leave the link without a destination.
                    deeplink = string.Format("skmaps://{0}", gps);
                    Kind = NavigationAppKind.Skobbler;
                    break;

                case NavigationManager.NavigationAppName.Sygic:
                    //This Url doesn't support GPS
                    deeplink = string.Format("com.sygic.aura://route|{0}", destination);
                    Kind = NavigationAppKind.Sygic;
                    break;

                default:
                    // Placeholder link for the None kind; the caller shows an alert for None
                    // instead of opening it.
                    deeplink = "none;";
                    Kind = NavigationAppKind.None;
                    break;
            }

            Deeplink = new NSUrl(deeplink);

            // Use en-US instead of en-GB as it is more likely to be present
            _language = NSLocale.PreferredLanguages[0];
            if (_language.StartsWith("en"))
                _language = "en_US";
            // Canadian French maps to the plain "fr" store path.
            if (_language == "fr_CA")
                _language = "fr";

            // The language gets a trailing slash before it fills the {0} path segment, and the
            // app's store code fills id{1}.
            string appStoreUrl = string.Format(NavigateAppStoreUrl, _language + "/", NavigationManager.ITunesStoreCode(NavigationManager.NavigationApp));
            AppStoreLink = new NSUrl(appStoreUrl);
        }

        public string Title { get; }
        public NSUrl Deeplink { get; }
        public NSUrl AppStoreLink { get; }
        public NavigationAppKind Kind { get; }
        private const string NavigateAppStoreUrl = "https://itunes.apple.com/{0}/app/id{1}?mt=8";
    }
}
