// Stand-in for Xamarin.iOS: Foundation's bundle, user defaults, URLs, URL requests, file manager and property lists. Files are
// the real file system; NSBundle.MainBundle is the program's folder; NSUserDefaults keeps its values in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Foundation
{
	public partial class NSBundle : NSObject
	{
		public static NSBundle MainBundle { get; } = new NSBundle(AppDomain.CurrentDomain.BaseDirectory);

		public NSBundle(string path) { BundlePath = path; }

		public string BundlePath { get; }

		Dictionary<string, Dictionary<string, string>> stringTables;

		/// <summary>The value of the key in the table (Localizable.strings by default) of the first language folder
		/// (&lt;lang&gt;.lproj) that has it; else the given value.</summary>
		public string LocalizedString(string key, string value, string table)
		{
			if (stringTables == null) {
				stringTables = new Dictionary<string, Dictionary<string, string>>();
				var lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				foreach (var dir in new[] { lang + ".lproj", "Base.lproj", "en.lproj" }) {
					var path = Path.Combine(BundlePath, dir);
					if (!Directory.Exists(path)) continue;
					foreach (var file in Directory.GetFiles(path, "*.strings")) {
						var name = Path.GetFileNameWithoutExtension(file);
						if (stringTables.ContainsKey(name)) continue;
						var entries = new Dictionary<string, string>();
						foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), "\"((?:[^\"\\\\]|\\\\.)*)\"\\s*=\\s*\"((?:[^\"\\\\]|\\\\.)*)\"\\s*;"))
							entries[System.Text.RegularExpressions.Regex.Unescape(m.Groups[1].Value)] = System.Text.RegularExpressions.Regex.Unescape(m.Groups[2].Value);
						stringTables[name] = entries;
					}
				}
			}
			// A missing key or table gives back value even when it is null, unlike Foundation,
			// which then returns the key.
			return stringTables.TryGetValue(table ?? "Localizable", out var t) && t.TryGetValue(key, out var v) ? v : value;
		}

		public string PathForResource(string name, string ofType)
		{
			// Only the bundle's top folder is searched, unlike Foundation, which also looks in the
			// language (.lproj) folders.
			var path = Path.Combine(BundlePath, string.IsNullOrEmpty(ofType) ? name : name + "." + ofType);
			return File.Exists(path) || Directory.Exists(path) ? path : null;
		}
	}

	public partial class NSBundle
	{
		/// <summary>The value of the key in Localizable.strings; else the given value.</summary>
		public string LocalizedString(string key, string value) => LocalizedString(key, value, null);
	}

	/// <summary>Keeps its values in a file beside the app (Library/Preferences.plist-like text file).</summary>
	public partial class NSUserDefaults : NSObject
	{
		public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults(
			Environment.GetEnvironmentVariable("WOB_DEFAULTS") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "userdefaults.txt"));

		readonly string path;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public NSUserDefaults(string path)
		{
			this.path = path;
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
				}
		}

		public string StringForKey(string key) { lock (values) return values.TryGetValue(key, out var v) ? v : null; }
		/// <summary>
		/// Only text that bool.TryParse accepts counts, so a stored "1" or "YES" reads as false,
		/// unlike NSUserDefaults, which reads those as true.
		/// </summary>
		public bool BoolForKey(string key) => bool.TryParse(StringForKey(key), out var b) && b;
		public nint IntForKey(string key) => long.TryParse(StringForKey(key), out var i) ? (nint)i : 0;
		public double DoubleForKey(string key) => double.TryParse(StringForKey(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;

		public NSObject ValueForKey(NSString key) { var s = StringForKey(key); return s == null ? null : new NSString(s); }

		public void SetString(string value, string key) => Set(key, value);
		public void SetBool(bool value, string key) => Set(key, value.ToString());
		public void SetInt(nint value, string key) => Set(key, value.ToString());
		public void SetValueForKey(NSObject value, NSString key) => Set(key, value?.ToString());
		public void RemoveObject(string key) { lock (values) values.Remove(key); }

		void Set(string key, string value) { lock (values) { if (value == null) values.Remove(key); else values[key] = value; } }

		/// <summary>
		/// Changes reach the file only when this is called, unlike NSUserDefaults, which saves them
		/// on its own.
		/// </summary>
		public bool Synchronize()
		{
			lock (values) {
				var dir = Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				File.WriteAllLines(path, values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
			}
			return true;
		}
	}

	/// <summary>The real file system.</summary>
	public partial class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager();

		/// <summary>Copies the file; false with the error when it fails.</summary>
		public bool Copy(NSUrl srcUrl, NSUrl dstUrl, out NSError error)
		{
			error = null;
			try {
				File.Copy(srcUrl.Path, dstUrl.Path);
				return true;
			} catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
				// Every failure gets this same error, whatever went wrong, unlike Foundation,
				// whose error code names the cause.
				error = new NSError(new NSString("NSCocoaErrorDomain"), 4);
				return false;
			}
		}
	}

	public partial class NSUrl : NSObject
	{
		public NSUrl(string urlString) { AbsoluteString = urlString; }
		public static NSUrl FromString(string s) => s == null ? null : new NSUrl(s);
		public static NSUrl FromFilename(string path) => new NSUrl(new Uri(System.IO.Path.GetFullPath(path)).AbsoluteUri);
		public string AbsoluteString { get; }
		public bool IsFileUrl => AbsoluteString.StartsWith("file:", StringComparison.OrdinalIgnoreCase);
		public string Path => Uri.TryCreate(AbsoluteString, UriKind.Absolute, out var u) ? (u.IsFile ? u.LocalPath : u.AbsolutePath) : AbsoluteString;
		public override string ToString() => AbsoluteString;
		public override bool Equals(object obj) => obj is NSUrl u && u.AbsoluteString == AbsoluteString;
		public override int GetHashCode() => AbsoluteString?.GetHashCode() ?? 0;
	}

	public partial class NSUrlRequest : NSObject
	{
		public NSUrlRequest(NSUrl url) { Url = url; }

		public NSUrl Url { get; }
	}

	/// <summary>Reads XML property lists into NSDictionary/NSArray/NSString/NSNumber.</summary>
	static class PropertyList
	{
		public static NSObject Read(string path)
		{
			var doc = System.Xml.Linq.XDocument.Load(path);
			var root = doc.Root?.Elements().FirstOrDefault();
			return root == null ? null : Parse(root);
		}

		static NSObject Parse(System.Xml.Linq.XElement e)
		{
			switch (e.Name.LocalName) {
			case "dict":
				var dict = new NSMutableDictionary();
				var children = e.Elements().ToList();
				for (int i = 0; i + 1 < children.Count; i += 2)
					dict.Add(new NSString(children[i].Value), Parse(children[i + 1]));
				return dict;
			case "array":
				return new NSArray(e.Elements().Select(Parse));
			case "integer":
				return new NSNumber(long.Parse(e.Value, System.Globalization.CultureInfo.InvariantCulture));
			case "real":
				return new NSNumber(double.Parse(e.Value, System.Globalization.CultureInfo.InvariantCulture));
			case "true":
				return new NSNumber(true);
			case "false":
				return new NSNumber(false);
			default:
				return new NSString(e.Value);
			}
		}
	}
}
