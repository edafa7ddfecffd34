using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Util;


namespace Dalvaria.WasteOnBoard.Model.Config {
    /// <summary>
    ///   Reads / writes the app settings
    /// </summary>
    public partial class ConfigManager {
        private const string SettingSystemId = "SystemID";
        private string _systemId;
        const string LogSource = "ConfigManager";
        /// <summary>
        /// Lock object for creating the single shared instance. It is static so every caller locks
        /// on the same object.
        /// </summary>
        static readonly object Sync = new object ();
        /// <summary>
        /// Volatile so a thread reading Instance without the lock sees a fully published reference.
        /// </summary>
        static volatile ConfigManager _instance;

        public void UpdateSystemId(string systemId) {
        }

        public string SystemId { get { return _systemId; } }

        /// <summary>
        /// Private so instances can only come from Instance and GetInstance.
        /// </summary>
        private ConfigManager () {
        }

        public static ConfigManager Instance { get {
            // Returns the cached instance without locking once it exists, and only falls through
            // to GetInstance while it is still null.
            return _instance ?? GetInstance ();
        }}

        /// <summary>
        ///   Configuration bundle.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private ConfigBundle _configBundle;

        /// <summary>
        /// The first source that returns a non-null bundle wins: the default config file, then the
        /// user settings, then an all-default bundle. The result is cached, so later changes to
        /// those sources are not picked up by this getter.
        /// </summary>
        public ConfigBundle Configs {
            get {
                //lazy initialization
                return _configBundle ??
                    (_configBundle = LoadDefaultConfigFile ()
                    ?? LoadUserSettings ()
                    ?? new ConfigBundle ());
            }
        }

        static ConfigManager GetInstance () {
            lock (Sync) {
                return _instance ?? (_instance = new ConfigManager ());
            }
        }

        /// <summary>
        /// The config file shipped with the app (Config.xml beside it), or null when there is none.
        /// </summary>
        static ConfigBundle LoadDefaultConfigFile () {
            var path = System.IO.Path.Combine (Foundation.NSBundle.MainBundle.BundlePath, "Config.xml");
            if (!System.IO.File.Exists (path))
                return null;
            using (var reader = System.IO.File.OpenText (path))
                return ReadBundle (reader);
        }

        /// <summary>
        /// The bundle saved in the user defaults, or null when none was saved.
        /// </summary>
        static ConfigBundle LoadUserSettings () {
            var xml = Foundation.NSUserDefaults.StandardUserDefaults.StringForKey ("ConfigBundle");
            if (xml == null)
                return null;
            using (var reader = new System.IO.StringReader (xml))
                return ReadBundle (reader);
        }

        static ConfigBundle ReadBundle (System.IO.TextReader reader) {
            try {
                return (ConfigBundle)new System.Xml.Serialization.XmlSerializer (typeof (ConfigBundle)).Deserialize (reader);
            } catch (InvalidOperationException ex) {
                Logger.Error (LogSource, ex);
                return null;
            }
        }

        /// <summary>
        /// Maps each character that is special in XML to its predefined entity escape.
        /// </summary>
        static readonly Dictionary<string, string> MXmlEntities = new Dictionary<string, string> {
            {"&", "&amp;"},
            {"<", "&lt;"},
            {">", "&gt;"},
            {"\"", "&quot;"},
            {"'", "&apos;"},
        };
        static Func<string, KeyValuePair<string, string>, string> FHandleEntity;
        /// <summary>
        /// Reads the iOS user settings.
        /// </summary>
        public void GetValuesFromIosUserSettings () {
        }

        /// <summary>
        /// Modifies the setting.
        /// </summary>
        /// <param name='key'>
        /// Key.
        /// </param>
        public void ModifySetting(string key, string value){
        }

        /// <summary>
        /// Raised so screens can refresh after the settings change.
        /// </summary>
        public event EventHandler ConfigsUpdated;

        private void OnConfigsUpdated () {
        }
    }
}
