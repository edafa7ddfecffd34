using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	///   Flexible settings approach for MonoTouch iPhone development
	///   with support for NSUserDefaults and Settings.bundle
	/// </summary>
	public static class IOSSettings
	{
		/// <summary>
		/// Call this one time early in your initialization to setup support for iPhone Settings.bundle
		/// </summary>
		public static void RegisterDefaultsFromSettingsBundle()
		{
			// get a reference to the settings bundle
			NSString settingsFileName = new NSString(NSBundle.MainBundle.PathForResource("Settings", "bundle"));
			// Root.plist inside Settings.bundle holds the PreferenceSpecifiers list read below.
			NSString appSettingsFileName = new NSString(Path.Combine(settingsFileName, "Root.plist"));

			// A missing bundle, plist or PreferenceSpecifiers entry surfaces here as an exception,
			// which is only logged.
			try { // register each file in Root.plist
				RegisterSettingBundleFile(settingsFileName, appSettingsFileName);
			} catch (Exception ex) {
				Logger.Error("RegisterDefaultsFromSettingsBundle", ex);
			}
		}

		/// <summary>
		///   Register one file given by filename (under Settings.bundle)
		/// </summary>
		private static void RegisterSettingBundleFile(NSString settingsBundle, string filename)
		{
			// use hashset to avoid duplicates
			var registrationDictionary = new HashSet<NSObject>();
			var settingsDictionary = NSDictionary.FromFile(filename);
			var preferences = settingsDictionary["PreferenceSpecifiers"] as NSArray;

			for (uint i = 0; i < preferences.Count; i++) {
				var preference = (NSMutableDictionary) ObjCRuntime.Runtime.GetNSObject(preferences.ValueAt(i));

				if (preference != null) {
					NSString key = (NSString) preference["Key"];
					var defaultValue = preference["DefaultValue"];
					// Only entries with both Key and DefaultValue are written. The value goes
					// straight into the standard user defaults and replaces whatever is stored
					// there.
					if (key != null && defaultValue != null) {
						Console.WriteLine("adding key: '{0}' with value '{1}' / type '{2}'", key, defaultValue, defaultValue.GetType());
						registrationDictionary.Add(key);
						NSUserDefaults.StandardUserDefaults.SetValueForKey(defaultValue, key);
					}
				}
			} // end for each preference item

			// make sure all the registered items are written to the defaults
			NSUserDefaults.StandardUserDefaults.Synchronize(); // this is essential for a first-time set-up
		}

		/// <summary>
		/// The scale is emulated (Settings bundle switch "ScaleEmulation"): no no-data timeout applies.
		/// </summary>
		public static bool IsScaleEmulationEnabled
		{
			get { return NSUserDefaults.StandardUserDefaults.BoolForKey("ScaleEmulation"); }
		}

		private static readonly string LogSource = null;
	}
}
