using System;
using Foundation;

namespace WasteOnBoard
{
    /// <summary>
    /// The navigation app the driver chose in the app's settings.
    /// </summary>
    internal static class NavigationManager
    {
        private const string NavigationAppKey = "navigation_app";

        public enum NavigationAppName { None, CoPilot, GoogleMaps, Here, Navigon, Skobbler, Sygic }

        public static NavigationAppName NavigationApp { get; private set; }

        /// <summary>
        /// Reads the chosen navigation app from the settings again; None when none is chosen.
        /// </summary>
        public static void UpdateNavigationInfo()
        {
            NavigationAppName app;
            NavigationApp = Enum.TryParse(NSUserDefaults.StandardUserDefaults.StringForKey(NavigationAppKey), out app) ? app : NavigationAppName.None;
        }
    }
}
