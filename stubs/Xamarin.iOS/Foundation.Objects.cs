// Stand-in for Xamarin.iOS: Foundation's objects: NSObject (main-thread calls, selectors, key-value coding), strings, numbers,
// values, data, arrays, dictionaries, sets, index paths, attributed strings, errors and the coder. Objects live in
// managed memory; the main thread is the stand-in's main loop (UIKit.UIApplication).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CoreGraphics;
using ObjCRuntime;

namespace Foundation
{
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

	public partial class NSObject
	{
		public virtual void PerformSelector(Selector selector, NSObject withObject, double afterDelay)
		{
			var method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>().Any(a => a.Selector == selector.Name));
			if (method == null)
				throw new InvalidOperationException(GetType().Name + " does not respond to " + selector.Name);
			Action call = () => method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { withObject });
			// A delay of 0 or less calls the method at once, before PerformSelector returns, where
			// Foundation still queues it on the current thread's run loop. A positive delay always
			// runs the call on the main thread here, not on the calling thread as Foundation does.
			if (afterDelay <= 0)
				call();
			else
				Task.Delay(TimeSpan.FromSeconds(afterDelay)).ContinueWith(_ => InvokeOnMainThread(call));
		}
	}

	public partial class NSObject
	{
		public void SetValueForKeyPath(NSObject value, NSString keyPath)
		{
			SetValueForKeyPath(this, keyPath.ToString().Split('.'), 0, value);
		}

		static object SetValueForKeyPath(object target, string[] keys, int index, NSObject value)
		{
			var key = char.ToUpperInvariant(keys[index][0]) + keys[index].Substring(1);
			var type = target.GetType();
			var property = type.GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
			var field = property == null ? type.GetField(key, BindingFlags.Public | BindingFlags.Instance) : null;
			if (property == null && field == null)
				throw new ArgumentException("No key " + keys[index] + " on " + type.Name);
			var memberType = property != null ? property.PropertyType : field.FieldType;
			object newValue;
			if (index == keys.Length - 1)
				newValue = !(value is NSNumber number) || memberType == typeof(NSNumber) ? value
					: memberType == typeof(nfloat) ? new nfloat(number.DoubleValue) : Convert.ChangeType(number.DoubleValue, memberType);
			else
				newValue = SetValueForKeyPath(property != null ? property.GetValue(target) : field.GetValue(target), keys, index + 1, value);
			if (property != null) property.SetValue(target, newValue); else field.SetValue(target, newValue);
			return target;
		}
	}

	public partial class NSObject
	{
		/// <summary>Called after the object is loaded from a nib.</summary>
		public virtual void AwakeFromNib() { }

		/// <summary>True when the object's class exports the selector.</summary>
		public bool RespondsToSelector(ObjCRuntime.Selector sel) =>
			GetType().GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Any(m => m.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>().Any(e => e.Selector == sel?.Name));
	}

	public partial class NSObject
	{
		/// <summary>Wraps a .NET value: strings as NSString, numbers and booleans as NSNumber.</summary>
		public static NSObject FromObject(object obj)
		{
			if (obj == null || obj is NSObject)
				return (NSObject)obj;
			if (obj is string s)
				return new NSString(s);
			if (obj is bool || obj is IConvertible)
				return new NSNumber(obj);
			throw new ArgumentException("Cannot wrap a " + obj.GetType() + " in an NSObject");
		}
	}

	public partial class NSString : NSObject, IComparable<NSString>
	{
		readonly string value;

		public NSString(string str) { value = str ?? throw new ArgumentNullException(nameof(str)); }

		public static implicit operator string(NSString str) => str?.value;
		public static explicit operator NSString(string str) => str == null ? null : new NSString(str);

		public static IntPtr CreateNative(string str) => str == null ? IntPtr.Zero : new NSString(str).Handle;

		public int Length => value.Length;
		public override string ToString() => value;
		public override bool Equals(object obj) => obj is NSString other && other.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public int CompareTo(NSString other) => string.CompareOrdinal(value, other?.value);
	}

	public partial class NSString
	{
		public CGSize GetSizeUsingAttributes(UIKit.UIStringAttributes attributes) => UIKit.UIStringDrawing.Measure(this, attributes?.Font);
	}

	public partial class NSString
	{
		/// <summary>The text's size when wrapped at the given width, measured as UIStringDrawing measures a line.</summary>
		public CGRect GetBoundingRect(CGSize size, NSStringDrawingOptions options, UIKit.UIStringAttributes attributes, NSStringDrawingContext context)
		{
			// Every character is taken to be as wide as M, and lines break anywhere. UIKit
			// measures each glyph and wraps at words. For example, 10 characters at an M width of
			// 8 give 80, which counts as 2 lines in a 50-wide box.
			var lineSize = UIKit.UIStringDrawing.Measure("M", attributes?.Font);
			double lines = 0, width = 0;
			foreach (var line in ToString().Split('\n')) {
				var w = line.Length * lineSize.Width;
				lines += size.Width > 0 ? Math.Max(1, Math.Ceiling(w / size.Width)) : 1;
				width = Math.Max(width, Math.Min(w, size.Width));
			}
			return new CGRect(0, 0, width, Math.Min(lines * lineSize.Height, size.Height));
		}
	}

	public partial class NSNumber : NSObject
	{
		readonly object value;
		public NSNumber(object value) { this.value = value; }
		public int Int32Value => Convert.ToInt32(value);
		public double DoubleValue => Convert.ToDouble(value);
		public override string ToString() => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		/// <summary>
		/// Numbers boxed from different .NET types never compare equal here, so 1 and 1.0 differ,
		/// also as dictionary keys. Foundation's NSNumber compares the values.
		/// </summary>
		public override bool Equals(object obj) => obj is NSNumber other && Equals(other.value, value);
		public override int GetHashCode() => value?.GetHashCode() ?? 0;
	}

	public partial class NSValue : NSObject
	{
		readonly object value;
		NSValue(object value) { this.value = value; }
		public static NSValue FromCGPoint(CGPoint point) => new NSValue(point);
		public CGRect CGRectValue => value is CGRect r ? r : CGRect.Empty;
		public override string ToString() => value.ToString();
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

	public partial class NSArray : NSObject
	{
		protected readonly List<NSObject> items = new List<NSObject>();
		public NSArray() { }
		public NSArray(IEnumerable<NSObject> values) { items.AddRange(values); }
		public nuint Count => (nuint)items.Count;
		public IntPtr ValueAt(nuint index) => items[(int)index].Handle;
		public T GetItem<T>(nuint index) where T : NSObject => (T)items[(int)index];
	}

	public partial class NSArray : IEnumerable<NSObject>
	{
		public IEnumerator<NSObject> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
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

	public partial class NSDictionary
	{
		public static NSDictionary FromObjectAndKey(NSObject obj, NSObject key)
		{
			var dictionary = new NSDictionary();
			dictionary[key] = obj;
			return dictionary;
		}
	}

	public partial class NSDictionary
	{
		public NSObject ObjectForKey(NSObject key) => this[key];
	}

	public partial class NSMutableDictionary : NSDictionary
	{
		public void Add(NSObject key, NSObject value) => items[key] = value;
		public void Remove(NSObject key) => items.Remove(key);
	}

	public partial class NSMutableDictionary
	{
		public void SetValueForKey(NSObject value, NSString key) => items[key] = value;
	}

	/// <summary>An unordered set of objects (the touches of an event).</summary>
	public partial class NSSet : NSObject
	{
		readonly HashSet<NSObject> items;

		public NSSet(params NSObject[] objs) { items = new HashSet<NSObject>(objs ?? new NSObject[0]); }

		public nuint Count => (nuint)items.Count;
		public NSObject AnyObject => items.FirstOrDefault();
		public T[] ToArray<T>() where T : NSObject => items.OfType<T>().ToArray();
	}

	public partial class NSIndexPath : NSObject
	{
		NSIndexPath(nint row, nint section) { Row = row; Section = section; }
		public static NSIndexPath FromRowSection(nint row, nint section) => new NSIndexPath(row, section);
		public nint Row { get; }
		public nint Section { get; }
		public override bool Equals(object obj) => obj is NSIndexPath p && p.Row == Row && p.Section == Section;
		public override int GetHashCode() => Row.GetHashCode() * 31 ^ Section.GetHashCode();
		public override string ToString() => $"{{section={Section}, row={Row}}}";
	}

	public partial class NSIndexPath
	{
		public static NSIndexPath FromItemSection(nint item, nint section) => FromRowSection(item, section);
	}

	public partial class NSIndexSet : NSObject
	{
		readonly SortedSet<nuint> indexes = new SortedSet<nuint>();
		public NSIndexSet(nuint index) { indexes.Add(index); }
		public static NSIndexSet FromIndex(nint index) => new NSIndexSet((nuint)index);
		public nuint[] ToArray() => indexes.ToArray();
	}

	public struct NSRange
	{
		public NSRange(nint start, nint len) { Location = start; Length = len; }
		public nint Location, Length;
	}

	public partial class NSAttributedString : NSObject
	{
		public NSAttributedString(string str, UIKit.UIFont font = null, UIKit.UIColor foregroundColor = null)
			: this(str, new UIKit.UIStringAttributes { Font = font, ForegroundColor = foregroundColor }) { }

		public NSAttributedString(string str, UIKit.UIStringAttributes attributes)
		{
			Value = str ?? throw new ArgumentNullException(nameof(str));
			Runs.Add(Tuple.Create(str.Length, attributes));
		}

		public string Value { get; protected set; }

		/// <summary>The text's runs: length and attributes, in order.</summary>
		public List<Tuple<int, UIKit.UIStringAttributes>> Runs { get; } = new List<Tuple<int, UIKit.UIStringAttributes>>();

		public override string ToString() => Value;
	}

	public partial class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString(string str, UIKit.UIStringAttributes attributes) : base(str, attributes) { }

		public void Append(NSAttributedString attrString)
		{
			Value += attrString.Value;
			Runs.AddRange(attrString.Runs);
		}
	}

	/// <summary>The decoder a view or controller is created with when it comes from a nib.</summary>
	public partial class NSCoder : NSObject
	{
	}

	public partial class NSError : NSObject
	{
		public NSError(NSString domain, nint code) { Domain = domain; Code = code; }
		public string Domain { get; }
		public nint Code { get; }
		/// <summary>
		/// This is always just domain and code, so domain D with code 2 gives "D error 2".
		/// Foundation wraps these in a sentence or uses the description from the error's user info.
		/// </summary>
		public string LocalizedDescription => $"{Domain} error {Code}";
		public override string ToString() => LocalizedDescription;
	}

	/// <summary>An event that carries an error.</summary>
	public class NSErrorEventArgs : EventArgs
	{
		public NSErrorEventArgs(NSError error) { Error = error; }
		public NSError Error { get; }
	}

	public partial class NSUuid : NSObject
	{
		readonly Guid _value;

		public NSUuid() { _value = Guid.NewGuid(); }
		public NSUuid(string value) { _value = Guid.Parse(value); }

		public string AsString() => _value.ToString().ToUpperInvariant();
	}

	public partial class NSStringDrawingContext : NSObject { }

	[Flags]
	public enum NSStringDrawingOptions { UsesLineFragmentOrigin = 1, UsesFontLeading = 2, UsesDeviceMetrics = 8, TruncatesLastVisibleLine = 32 }
}
