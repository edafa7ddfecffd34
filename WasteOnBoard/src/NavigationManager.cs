using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
    /// <summary>
    /// The navigation app the driver chose in the app's settings: its name, its App Store code,
    /// launching it with a deeplink, and the check of a destination's coordinates.
    /// </summary>
    internal static class NavigationManager
    {
        private const string LogSource = "NavigationManager";
        private const string NavigationAppKey = "navigation_app";
        private const string StoreCodeKeyFormat = "navigation_app_store_code_{0}";

        public enum NavigationAppName { None, CoPilot, GoogleMaps, Here, Navigon, Skobbler, Sygic }

        private static readonly Dictionary<NavigationAppName, string> AppNames = new Dictionary<NavigationAppName, string>
        {
            { NavigationAppName.None, "None" },
            { NavigationAppName.CoPilot, "CoPilot" },
            { NavigationAppName.GoogleMaps, "Google Maps" },
            { NavigationAppName.Here, "HERE" },
            { NavigationAppName.Navigon, "Navigon" },
            { NavigationAppName.Skobbler, "Skobbler" },
            { NavigationAppName.Sygic, "Sygic" }
        };

        public static NavigationAppName NavigationApp { get; private set; }

        private const string NavigationStateKey = "navigation_state";

        /// <summary>
        /// Keeps the screen to come back to, as "controller type|argument", in the settings.
        /// </summary>
        public static void Save(string state)
        {
            NSUserDefaults.StandardUserDefaults.SetString(state, NavigationStateKey);
        }

        /// <summary>
        /// Reads the chosen navigation app from the settings again; None when none is chosen.
        /// </summary>
        public static void UpdateNavigationInfo()
        {
            NavigationAppName app;
            NavigationApp = Enum.TryParse(NSUserDefaults.StandardUserDefaults.StringForKey(NavigationAppKey), out app) ? app : NavigationAppName.None;
        }

        public static string GetNavigationAppName(NavigationAppName app)
        {
            return AppNames[app];
        }

        /// <summary>
        /// The app's App Store code, as given in the settings for that app.
        /// </summary>
        public static string ITunesStoreCode(NavigationAppName app)
        {
            return NSUserDefaults.StandardUserDefaults.StringForKey(string.Format(StoreCodeKeyFormat, app));
        }

        /// <summary>
        /// Not numbers, or outside the earth's latitude/longitude ranges.
        /// </summary>
        public static bool AreCoordinatesInvalid(double lat, double lng)
        {
            return double.IsNaN(lat) || double.IsNaN(lng) || Math.Abs(lat) > 90 || Math.Abs(lng) > 180;
        }

        public static void LaunchGoogleMapsApp(NSUrl deeplink) { Launch(NavigationAppName.GoogleMaps, deeplink); }

        public static void LaunchHereMapsApp(NSUrl deeplink) { Launch(NavigationAppName.Here, deeplink); }

        public static void LaunchNavigonApp(NSUrl deeplink) { Launch(NavigationAppName.Navigon, deeplink); }

        public static void LaunchSkobblerApp(NSUrl deeplink) { Launch(NavigationAppName.Skobbler, deeplink); }

        public static void LaunchSygicApp(NSUrl deeplink) { Launch(NavigationAppName.Sygic, deeplink); }

        private static void Launch(NavigationAppName app, NSUrl deeplink)
        {
            if (!UIApplication.SharedApplication.OpenUrl(deeplink))
                Logger.Info(LogSource, "{0} could not open {1}", GetNavigationAppName(app), deeplink.AbsoluteString);
        }
    }
}
