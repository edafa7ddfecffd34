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
            _systemId = systemId;
            Foundation.NSUserDefaults.StandardUserDefaults.SetString (systemId, SettingSystemId);
            Foundation.NSUserDefaults.StandardUserDefaults.Synchronize ();
        }

        public string SystemId { get { return _systemId; } }

        /// <summary>
        /// Private so instances can only come from Instance and GetInstance.
        /// </summary>
        private ConfigManager () {
            _systemId = Foundation.NSUserDefaults.StandardUserDefaults.StringForKey (SettingSystemId);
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
        /// The bundle made of the values the user settings hold, or null when they hold none.
        /// </summary>
        static ConfigBundle LoadUserSettings () {
            var bundle = new ConfigBundle ();
            return ReadUserSettings (bundle) ? bundle : null;
        }

        /// <summary>
        /// Sets each value of the bundle that the user settings (the settings bundle's keys) hold
        /// under its name. True when any value was set.
        /// </summary>
        static bool ReadUserSettings (ConfigBundle bundle) {
            var found = false;
            foreach (var property in typeof (ConfigBundle).GetProperties ()) {
                var value = property.CanWrite ? Foundation.NSUserDefaults.StandardUserDefaults.StringForKey (property.Name) : null;
                var read = value == null ? null : ReadValue (property.Name, value);
                if (read == null)
                    continue;
                property.SetValue (bundle, property.GetValue (read));
                found = true;
            }
            return found;
        }

        /// <summary>
        /// A bundle holding the value, read as the bundle's own XML element so it takes the type
        /// of the bundle's value of that name; null (logged) when the value is not valid for it.
        /// </summary>
        static ConfigBundle ReadValue (string name, string value) {
            var element = string.Format ("<ConfigBundle><{0}>{1}</{0}></ConfigBundle>", name, System.Linq.Enumerable.Aggregate (MXmlEntities, value, FHandleEntity));
            return ReadBundle (new System.IO.StringReader (element));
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
        static Func<string, KeyValuePair<string, string>, string> FHandleEntity = (text, entity) => text.Replace (entity.Key, entity.Value);
        /// <summary>
        /// Reads the iOS user settings.
        /// </summary>
        public void GetValuesFromIosUserSettings () {
            ReadUserSettings (Configs);
            Device.ServerType = Configs.SelectedServer;
            OnConfigsUpdated ();
        }

        /// <summary>
        /// Modifies the setting.
        /// </summary>
        /// <param name='key'>
        /// Key.
        /// </param>
        public void ModifySetting(string key, string value){
            // A value the bundle's setting of that name can't take is logged and not kept.
            if (typeof (ConfigBundle).GetProperty (key) != null && ReadValue (key, value) == null)
                return;
            Foundation.NSUserDefaults.StandardUserDefaults.SetString (value, key);
            Foundation.NSUserDefaults.StandardUserDefaults.Synchronize ();
            GetValuesFromIosUserSettings ();
        }

        /// <summary>
        /// Raised so screens can refresh after the settings change.
        /// </summary>
        public event EventHandler ConfigsUpdated;

        private void OnConfigsUpdated () {
            var handler = ConfigsUpdated;
            if (handler != null)
                handler (this, EventArgs.Empty);
        }
    }
}
