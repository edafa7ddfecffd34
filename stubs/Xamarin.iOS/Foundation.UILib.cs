// Stand-in for Xamarin.iOS: the Foundation members the UI library (005) calls: URLs, index paths, dates, values,
// attributed strings and the notification centre. Notifications reach their observers when posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CoreGraphics;

namespace Foundation
{
	public partial class NSObject
	{
		/// <summary>Called after the object is loaded from a nib.</summary>
		public virtual void AwakeFromNib() { }

		/// <summary>True when the object's class exports the selector.</summary>
		public bool RespondsToSelector(ObjCRuntime.Selector sel) =>
			GetType().GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Any(m => m.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>().Any(e => e.Selector == sel?.Name));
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

	public partial class NSIndexSet : NSObject
	{
		readonly SortedSet<nuint> indexes = new SortedSet<nuint>();
		public NSIndexSet(nuint index) { indexes.Add(index); }
		public static NSIndexSet FromIndex(nint index) => new NSIndexSet((nuint)index);
		public nuint[] ToArray() => indexes.ToArray();
	}

	public partial class NSDate : NSObject
	{
		readonly DateTime utc;
		public NSDate(DateTime value) { utc = value.ToUniversalTime(); }
		public static NSDate Now => new NSDate(DateTime.UtcNow);
		public static explicit operator NSDate(DateTime value) => new NSDate(value);
		public static explicit operator DateTime(NSDate value) => value.utc;
		public override bool Equals(object obj) => obj is NSDate d && d.utc == utc;
		public override int GetHashCode() => utc.GetHashCode();
		public override string ToString() => utc.ToString("u");
	}

	public partial class NSValue : NSObject
	{
		readonly object value;
		NSValue(object value) { this.value = value; }
		public static NSValue FromCGRect(CGRect rect) => new NSValue(rect);
		public static NSValue FromCGPoint(CGPoint point) => new NSValue(point);
		public CGRect CGRectValue => value is CGRect r ? r : CGRect.Empty;
		public CGPoint CGPointValue => value is CGPoint p ? p : CGPoint.Empty;
		public override string ToString() => value.ToString();
	}

	public partial class NSDictionary
	{
		public NSObject ObjectForKey(NSObject key) => this[key];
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

	public partial class NSNotification : NSObject
	{
		public NSNotification(string name, NSObject obj, NSDictionary userInfo) { Name = name; Object = obj; UserInfo = userInfo; }
		public string Name { get; }
		public NSObject Object { get; }
		public NSDictionary UserInfo { get; }
	}

	/// <summary>Keeps its observers; a posted notification reaches those of its name, on the posting thread.</summary>
	public partial class NSNotificationCenter : NSObject
	{
		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

		readonly List<Observer> observers = new List<Observer>();

		sealed class Observer : NSObject
		{
			internal NSNotificationCenter Center;
			internal string Name;
			internal Action<NSNotification> Handler;
			protected override void Dispose(bool disposing) => Center.RemoveObserver(this);
		}

		public NSObject AddObserver(NSString aName, Action<NSNotification> notify)
		{
			var observer = new Observer { Center = this, Name = aName, Handler = notify };
			lock (observers) observers.Add(observer);
			return observer;
		}

		public void RemoveObserver(NSObject observer) { lock (observers) observers.Remove(observer as Observer); }

		public void PostNotificationName(string aName, NSObject anObject, NSDictionary aUserInfo)
		{
			List<Observer> targets;
			lock (observers) targets = observers.Where(o => o.Name == aName).ToList();
			var notification = new NSNotification(aName, anObject, aUserInfo);
			foreach (var o in targets)
				o.Handler(notification);
		}
	}
}
