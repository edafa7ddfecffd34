/*
 * Starts navigation to a coordinate and address in whichever external navigation app the settings
 * select. Start refreshes NavigationManager from settings, lets NavigationHelper build the
 * app-specific deep link and kind, then dispatches on that kind to the matching NavigationManager
 * launcher. The None kind shows a no-app-selected alert, and any other kind without a launcher
 * shows a not-found alert. Alert text comes from localized strings looked up through R.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLocation;
using MapKit;
using WasteOnBoard;
using Dalvaria.WasteOnBoard.Util;
using ViewAdapter = System.Collections.Generic.Queue<UIKit.UIView>;

using UIKit;

namespace WasteOnBoard
{
    internal static class NavigationAppDorbeno
    {
        private const string LogSource = "NavigationApp";
        /// <summary>
        /// Looked up once, when the class initializes, so a later change of language is not picked
        /// up.
        /// </summary>
        private static readonly string NavigateNoneSelect = R.SouceGet("navigate_no_app_selected");
        private static readonly string NavigateMessage = R.SouceGet("navigate_message");

        public static void Start(double lat, double lng, string address1)
        {
            // Passes empty second and third address lines, so a destination of "Main St 1" becomes
            // "Main St 1, , " in the helper.
            Start(lat, lng, address1, "", "");
        }

        public static void Start(double lat, double lng, string address1, string address2, string address3)
        {
            //Load NavigationManager from settings, then build the app's link from them
            NavigationManager.UpdateNavigationInfo();
            // Must follow UpdateNavigationInfo, because the helper reads
            // NavigationManager.NavigationApp while it builds the link.
            var navHelper = new NavigationHelper("", lat, lng, address1, address2, address3);
            var nav = navHelper.Kind;

            // Each launcher receives the deep link that the helper built for that same app.
            switch (nav)
            {
                case NavigationHelper.NavigationAppKind.None:
                    // Alert and exit - no app def'd
                    Logger.Info(LogSource, "None");
                    ShowNoAppSelected();
                    break;

                case NavigationHelper.NavigationAppKind.GoogleMaps:
                    NavigationManager.LaunchGoogleMapsApp(navHelper.Deeplink);
                    break;

                case NavigationHelper.NavigationAppKind.Here:
                    NavigationManager.LaunchHereMapsApp(navHelper.Deeplink);
                    break;

                case NavigationHelper.NavigationAppKind.Navigon:
                    NavigationManager.LaunchNavigonApp(navHelper.Deeplink);
                    break;

                case NavigationHelper.NavigationAppKind.Skobbler:
                    NavigationManager.LaunchSkobblerApp(navHelper.Deeplink);
                    break;

                case NavigationHelper.NavigationAppKind.Sygic:
                    NavigationManager.LaunchSygicApp(navHelper.Deeplink);
                    break;

                case NavigationHelper.NavigationAppKind.Aponia:
                case NavigationHelper.NavigationAppKind.CoPilot:
                case NavigationHelper.NavigationAppKind.GeoByteUk:
                case NavigationHelper.NavigationAppKind.NavFree:
                case NavigationHelper.NavigationAppKind.MetroViewNz:
                case NavigationHelper.NavigationAppKind.MetroViewAu:
                case NavigationHelper.NavigationAppKind.SmartTruck:
                case NavigationHelper.NavigationAppKind.WazeInc:
                case NavigationHelper.NavigationAppKind.Unknown:
                // Any kind without its own launcher ends up here, and its enum name appears in the
                // alert text.
                default:
                    ShowNavigationAppNotFound(nav.ToString());
                    break;
            }
        }

        /// <summary>
        /// Cancel is button 0 and OK is button 1, so only OK opens the app's App Store link.
        /// </summary>
        private static void ShowAppleStore(NavigationHelper navHelper)
        {
            var confirm = new UIAlertView("", "", null, R.SouceGet("option_cancel"), R.SouceGet("option_ok"));
            // Fills the {0} placeholder by plain string replacement rather than string.Format.
            confirm.Message = R.SouceGet("dialog_notofound_navigationapp_message").Replace("{0}", navHelper.Title);
            confirm.Title = R.SouceGet("dialog_notfound_navigationapp_title");
            confirm.Clicked += delegate(object sender, UIButtonEventArgs e)
                {
                    if (e.ButtonIndex == 1)
                        UIApplication.SharedApplication.OpenUrl(navHelper.AppStoreLink);
                };

            confirm.Show();
        }

        private static void ShowNoAppSelected()
        {
            var message = NavigateNoneSelect;
            new UIAlertView("", message, null, R.SouceGet("option_ok")).Show();
        }

        private static void ShowNavigationAppNotFound(string navApp)
        {
            // Never shows an alert for the kind named "None", which ShowNoAppSelected handles
            // instead.
            if (navApp != "None")
                new UIAlertView("Navigation App Not Found", navApp + " app doesn't exists!",
                    null, R.SouceGet("option_ok")).Show();
        }
    }
}
