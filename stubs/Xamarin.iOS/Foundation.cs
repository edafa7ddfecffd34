// Stand-in for Xamarin.iOS: the Foundation namespace as the project calls it. Objects live in managed memory,
// the main thread is the stand-in's main loop (UIKit.UIApplication), files are the real file system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ObjCRuntime;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed partial class RegisterAttribute : Attribute
	{
		public RegisterAttribute() { }
		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, bool isWrapper) { Name = name; IsWrapper = isWrapper; }
		public string Name { get; set; }
		public bool IsWrapper { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
	public partial class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string selector) { Selector = selector; }
		public ExportAttribute(string selector, ArgumentSemantic semantic) { Selector = selector; ArgumentSemantic = semantic; }
		public string Selector { get; set; }
		public ArgumentSemantic ArgumentSemantic { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed partial class OutletAttribute : Attribute
	{
		public OutletAttribute() { }
		public OutletAttribute(string name) { Name = name; }
		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed partial class ActionAttribute : ExportAttribute
	{
		public ActionAttribute() { }
		public ActionAttribute(string selector) : base(selector) { }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed partial class ConnectAttribute : Attribute
	{
		public ConnectAttribute() { }
		public ConnectAttribute(string name) { Name = name; }
		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed partial class ModelAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed partial class ProtocolAttribute : Attribute { }

	public partial class NSObject : IDisposable, IEquatable<NSObject>
	{
		IntPtr handle;

		public NSObject() { }

		public IntPtr Handle => handle == IntPtr.Zero ? (handle = Runtime.Register(this)) : handle;

		public void BeginInvokeOnMainThread(Action action) => UIKit.UIApplication.MainLoop.Post(action);

		public void InvokeOnMainThread(Action action) => UIKit.UIApplication.MainLoop.Send(action);

		public virtual string Description => ToString();

		public bool Equals(NSObject other) => Equals((object)other);

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	public partial class NSString : NSObject, IComparable<NSString>
	{
		readonly string value;

		public NSString(string str) { value = str ?? throw new ArgumentNullException(nameof(str)); }

		public static implicit operator string(NSString str) => str?.value;
		public static explicit operator NSString(string str) => str == null ? null : new NSString(str);

		public static IntPtr CreateNative(string str) => str == null ? IntPtr.Zero : new NSString(str).Handle;
		public static string FromHandle(IntPtr handle) => (Runtime.GetNSObject(handle) as NSString)?.value;

		public int Length => value.Length;
		public override string ToString() => value;
		public override bool Equals(object obj) => obj is NSString other && other.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public int CompareTo(NSString other) => string.CompareOrdinal(value, other?.value);
	}

	public partial class NSNumber : NSObject
	{
		readonly object value;
		public NSNumber(object value) { this.value = value; }
		public static NSNumber FromBoolean(bool value) => new NSNumber(value);
		public static NSNumber FromInt32(int value) => new NSNumber(value);
		public static NSNumber FromDouble(double value) => new NSNumber(value);
		public bool BoolValue => Convert.ToBoolean(value);
		public int Int32Value => Convert.ToInt32(value);
		public double DoubleValue => Convert.ToDouble(value);
		public override string ToString() => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals(object obj) => obj is NSNumber other && Equals(other.value, value);
		public override int GetHashCode() => value?.GetHashCode() ?? 0;
	}

	public partial class NSArray : NSObject
	{
		protected readonly List<NSObject> items = new List<NSObject>();
		public NSArray() { }
		public NSArray(IEnumerable<NSObject> values) { items.AddRange(values); }
		public static NSArray FromObjects(params NSObject[] values) => new NSArray(values);
		public nuint Count => (nuint)items.Count;
		public IntPtr ValueAt(nuint index) => items[(int)index].Handle;
		public T GetItem<T>(nuint index) where T : NSObject => (T)items[(int)index];
	}

	public partial class NSMutableArray : NSArray
	{
		public void Add(NSObject value) => items.Add(value);
	}

	public partial class NSDictionary : NSObject
	{
		protected readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>();

		public virtual NSObject this[NSObject key] {
			get => key != null && items.TryGetValue(key, out var v) ? v : null;
			set => items[key] = value;
		}

		public NSObject this[string key] {
			get => this[(NSObject)new NSString(key)];
			set => this[(NSObject)new NSString(key)] = value;
		}

		public nuint Count => (nuint)items.Count;
		public NSObject[] Keys => items.Keys.ToArray();
		public NSObject[] Values => items.Values.ToArray();
		public bool ContainsKey(NSObject key) => items.ContainsKey(key);

		/// <summary>Reads a property list file (XML form); null when the file is missing.</summary>
		public static NSDictionary FromFile(string path) => File.Exists(path) ? PropertyList.Read(path) as NSDictionary : null;
	}

	public partial class NSMutableDictionary : NSDictionary
	{
		public void Add(NSObject key, NSObject value) => items[key] = value;
		public void Remove(NSObject key) => items.Remove(key);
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

	public partial class NSData : NSObject
	{
		readonly byte[] bytes;
		public NSData(byte[] bytes) { this.bytes = bytes ?? new byte[0]; }
		public static NSData FromArray(byte[] bytes) => new NSData((byte[])bytes.Clone());
		public static NSData FromFile(string path) => File.Exists(path) ? new NSData(File.ReadAllBytes(path)) : null;
		public static NSData FromString(string s) => new NSData(System.Text.Encoding.UTF8.GetBytes(s));
		public nuint Length => (nuint)bytes.Length;
		public byte[] ToArray() => (byte[])bytes.Clone();
		public override string ToString() => System.Text.Encoding.UTF8.GetString(bytes);
	}

	public partial class NSError : NSObject
	{
		public NSError(NSString domain, nint code) { Domain = domain; Code = code; }
		public string Domain { get; }
		public nint Code { get; }
		public string LocalizedDescription => $"{Domain} error {Code}";
		public override string ToString() => LocalizedDescription;
	}

	public partial class NSThread : NSObject
	{
		public static bool IsMain => UIKit.UIApplication.MainLoop.IsMainThread;
	}

	public partial class NSBundle : NSObject
	{
		public static NSBundle MainBundle { get; } = new NSBundle(AppDomain.CurrentDomain.BaseDirectory);

		public NSBundle(string path) { BundlePath = path; }

		public string BundlePath { get; }
		public string ResourcePath => BundlePath;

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
			return stringTables.TryGetValue(table ?? "Localizable", out var t) && t.TryGetValue(key, out var v) ? v : value;
		}

		public string PathForResource(string name, string ofType)
		{
			var path = Path.Combine(BundlePath, string.IsNullOrEmpty(ofType) ? name : name + "." + ofType);
			return File.Exists(path) || Directory.Exists(path) ? path : null;
		}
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
		public bool BoolForKey(string key) => bool.TryParse(StringForKey(key), out var b) && b;
		public nint IntForKey(string key) => long.TryParse(StringForKey(key), out var i) ? (nint)i : 0;
		public double DoubleForKey(string key) => double.TryParse(StringForKey(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;

		public NSObject ValueForKey(NSString key) { var s = StringForKey(key); return s == null ? null : new NSString(s); }

		public void SetString(string value, string key) => Set(key, value);
		public void SetBool(bool value, string key) => Set(key, value.ToString());
		public void SetInt(nint value, string key) => Set(key, value.ToString());
		public void SetDouble(double value, string key) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public void SetValueForKey(NSObject value, NSString key) => Set(key, value?.ToString());
		public void RemoveObject(string key) { lock (values) values.Remove(key); }

		void Set(string key, string value) { lock (values) { if (value == null) values.Remove(key); else values[key] = value; } }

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
}
