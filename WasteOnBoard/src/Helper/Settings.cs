using System.Linq;
using Foundation;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// The app's own flags kept in the user defaults, so they outlive a restart.
    /// </summary>
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        /// <summary>A text setting of the app (e.g. from its settings bundle), null when not set.</summary>
        public static string GetString(string key)
        {
            return NSUserDefaults.StandardUserDefaults.StringForKey(key);
        }

        /// <summary>What reporting a container location requires ("requirement flags", comma separated).</summary>
        public System.Collections.Generic.List<WasteOnBoard.DORBENO.Container.ReportingRequirement> RequirementFlags
        {
            get
            {
                return Resources.StringToList(GetString("requirement flags"))
                    .Select(flag => (WasteOnBoard.DORBENO.Container.ReportingRequirement)System.Enum.Parse(typeof(WasteOnBoard.DORBENO.Container.ReportingRequirement), flag, true)).ToList();
            }
        }

        /// <summary>The key for Google's address look-up, null when none is set.</summary>
        public string GoogleApiKey
        {
            get { return GetString("google api key"); }
        }

        /// <summary>
        /// True while a start of run is being handed to the server.
        /// </summary>
        public bool IsStartRun
        {
            get { return NSUserDefaults.StandardUserDefaults.BoolForKey("IsStartRun"); }
            set { NSUserDefaults.StandardUserDefaults.SetBool(value, "IsStartRun"); }
        }

        /// <summary>
        /// True once the ignition is reported on; cleared before a vehicle inspection when the
        /// vehicle settings reset between logins.
        /// </summary>
        public bool IsIgnitionPressed
        {
            get { return NSUserDefaults.StandardUserDefaults.BoolForKey("IsIgnitionPressed"); }
            set { NSUserDefaults.StandardUserDefaults.SetBool(value, "IsIgnitionPressed"); }
        }

        /// <summary>
        /// Vehicle settings of the settings bundle: reset the vehicle between logins, hide the
        /// driver field, choose the driver from those endorsed for the vehicle.
        /// </summary>
        public bool ResetBetweenLogins => NSUserDefaults.StandardUserDefaults.BoolForKey("ResetBetweenLogins");

        public bool HideDriver => NSUserDefaults.StandardUserDefaults.BoolForKey("HideDriver");

        public bool EndorsementDriversAsDriverList => NSUserDefaults.StandardUserDefaults.BoolForKey("EndorsementDriversAsDriverList");

        /// <summary>
        /// The transport class ids (comma separated in the settings) whose vehicles skip the
        /// safety check; null when none is set.
        /// </summary>
        public string[] SafetyCheckSkippedForTransportClasses => NSUserDefaults.StandardUserDefaults.StringForKey("SafetyCheckSkippedForTransportClasses")?.Split(',');
    }
}
