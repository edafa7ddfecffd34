using Foundation;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// The app's own flags kept in the user defaults, so they outlive a restart.
    /// </summary>
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        /// <summary>
        /// True while a start of run is being handed to the server.
        /// </summary>
        public bool IsStartRun
        {
            get { return NSUserDefaults.StandardUserDefaults.BoolForKey("IsStartRun"); }
            set { NSUserDefaults.StandardUserDefaults.SetBool(value, "IsStartRun"); }
        }
    }
}
