// Stand-in for Xamarin.iOS: nib and storyboard loading. Reads the plain Interface Builder .xib/.storyboard XML
// files that ship beside the app, makes the objects they hold, sets the outlets and connects the actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Foundation
{
	public partial class NSBundle
	{
		/// <summary>Loads &lt;name&gt;.xib: the File's Owner is <paramref name="owner"/>; returns the top-level objects.</summary>
		public NSArray LoadNib(string name, NSObject owner, NSDictionary options)
		{
			var path = PathForResource(name, "xib") ?? throw new FileNotFoundException("No nib named " + name, name + ".xib");
			var root = XDocument.Load(path).Root.Element("objects");
			return new NSArray(NibLoader.Load(root, owner));
		}
	}
}

namespace UIKit
{
	public partial class UIView : IAwakeFromNib
	{
		public virtual void AwakeFromNib() { }
	}

	public partial class UIViewController : IAwakeFromNib
	{
		public virtual void AwakeFromNib() { }
	}

	public partial class UIViewController
	{
		/// <summary>Loads the view from the nib of the controller's NibName, when it has one.</summary>
		partial void LoadViewFromNib(ref bool loaded)
		{
			// with no nib name, the nib named after the controller's class is used when there is one
			var bundle = NibBundle ?? NSBundle.MainBundle;
			var name = NibName ?? GetType().GetCustomAttributes(typeof(RegisterAttribute), false).Cast<RegisterAttribute>().FirstOrDefault()?.Name ?? GetType().Name;
			// Only the Register or class name is tried. UIKit also tries that name without its
			// Controller suffix first, so MyView comes before MyViewController.
			if (NibName == null && bundle.PathForResource(name, "xib") == null) return;
			bundle.LoadNib(name, this, null);
			// A nib that sets no view outlet only leaves loaded false here; UIKit throws an
			// exception for such a nib.
			loaded = IsViewLoaded;
		}

		public UIStoryboard Storyboard { get; internal set; }
	}

	/// <summary>Builds the objects of a nib's &lt;objects&gt; element.</summary>
	static class NibLoader
	{
		static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>();

		public static List<NSObject> Load(XElement objects, NSObject owner)
		{
			var byId = new Dictionary<string, object>();
			var made = new List<(XElement element, object obj)>();
			var topLevel = new List<NSObject>();
			foreach (var e in objects.Elements()) {
				if (e.Name.LocalName == "placeholder") {
					if ((string)e.Attribute("placeholderIdentifier") == "IBFilesOwner" && owner != null)
						byId[(string)e.Attribute("id")] = owner;
					made.Add((e, owner));
					continue;
				}
				var obj = Make(e, byId, made);
				if (obj is NSObject ns) topLevel.Add(ns);
			}
			foreach (var (element, obj) in made)
				if (obj != null) Connect(element, obj, byId);
			// The File's Owner is in made, so it gets AwakeFromNib too. UIKit sends awakeFromNib
			// only to the objects recreated from the nib, not to placeholders.
			foreach (var obj in made.Select(m => m.obj).OfType<NSObject>().Distinct().ToList())
				(obj as IAwakeFromNib)?.AwakeFromNib();
			return topLevel;
		}

		static object Make(XElement e, Dictionary<string, object> byId, List<(XElement, object)> made)
		{
			var type = TypeOf(e);
			object obj = null;
			if (type != null) {
				var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				// a class with only the (IntPtr handle) constructor is made through it, as the runtime does for nib objects
				var handleCtor = ctor == null ? type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr) }, null) : null;
				// IntPtr.Zero is passed where the runtime would pass the native object's handle.
				obj = ctor != null ? ctor.Invoke(null) : handleCtor != null ? handleCtor.Invoke(new object[] { IntPtr.Zero }) : Activator.CreateInstance(type, true);
			}
			var id = (string)e.Attribute("id");
			if (id != null && obj != null) byId[id] = obj;
			made.Add((e, obj));
			if (obj is UIView view) Configure(e, view);
			if (obj is UIBarItem item) item.Title = (string)e.Attribute("title") ?? item.Title;
			foreach (var child in e.Elements()) {
				switch (child.Name.LocalName) {
				case "subviews":
					foreach (var sub in child.Elements())
						if (Make(sub, byId, made) is UIView subview && obj is UIView parent) parent.AddSubview(subview);
					break;
				case "items":
					var items = child.Elements().Select(i => Make(i, byId, made)).OfType<UIBarButtonItem>().ToArray();
					if (obj is UIToolbar toolbar) toolbar.Items = items;
					break;
				case "view":
				case "tableView":
					// a controller's root view, loaded (with ViewDidLoad) when the controller first shows it
					if (obj is UIViewController vc && Make(child, byId, made) is UIView root) vc.SceneView = root;
					break;
				}
			}
			return obj;
		}

		static Type TypeOf(XElement e)
		{
			var custom = (string)e.Attribute("customClass");
			if (custom != null) {
				var t = Registered(custom);
				if (t != null) return t;
			}
			var name = e.Name.LocalName;
			if (name == "rect" || name == "color" || name == "state" || name == "connections" || name == "fontDescription" || name == "constraints" || name == "layoutGuides")
				return null;
			var pascal = char.ToUpperInvariant(name[0]) + name.Substring(1);
			return Registered("UI" + pascal) ?? Registered("MK" + pascal) ?? (name.EndsWith("ViewController") || name.EndsWith("Controller") ? typeof(UIViewController) : typeof(UIView));
		}

		static Type Registered(string name)
		{
			lock (registered) {
				if (registered.Count == 0)
					foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
						foreach (var t in SafeTypes(a)) {
							if (!typeof(NSObject).IsAssignableFrom(t)) continue;
							var reg = t.GetCustomAttributes(typeof(Foundation.RegisterAttribute), false).Cast<Foundation.RegisterAttribute>().FirstOrDefault();
							registered[reg?.Name ?? t.Name] = t;
							if (!registered.ContainsKey(t.Name)) registered[t.Name] = t;
						}
				return registered.TryGetValue(name, out var type) ? type : null;
			}
		}

		static IEnumerable<Type> SafeTypes(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } catch { return Type.EmptyTypes; }
		}

		/// <summary>
		/// Only the frame, hidden, tag, accessibility identifier, text, placeholder, image name,
		/// segment titles and button titles are read. Colours, fonts, constraints and other
		/// attributes stay at their defaults, while UIKit's loader applies them.
		/// </summary>
		static void Configure(XElement e, UIView view)
		{
			var frame = e.Elements("rect").FirstOrDefault(r => (string)r.Attribute("key") == "frame");
			if (frame != null)
				view.Frame = new CGRect(Num(frame, "x"), Num(frame, "y"), Num(frame, "width"), Num(frame, "height"));
			if ((string)e.Attribute("hidden") == "YES") view.Hidden = true;
			if (int.TryParse((string)e.Attribute("tag"), out var tag)) view.Tag = tag;
			if ((string)e.Element("accessibility")?.Attribute("identifier") is string identifier) view.AccessibilityIdentifier = identifier;
			var text = (string)e.Attribute("text");
			switch (view) {
			case UILabel label: label.Text = text; break;
			case UITextField field: field.Text = text; field.Placeholder = (string)e.Attribute("placeholder"); break;
			case UITextView textView: textView.Text = text; break;
			// the image a nib names is part of the app's resources: it stands there by its name, undrawn
			case UIImageView imageView when e.Attribute("image") != null: imageView.Image = new UIImage((string)e.Attribute("image")); break;
			case UISegmentedControl segments:
				foreach (var segment in e.Elements("segments").Elements("segment"))
					segments.InsertSegment((string)segment.Attribute("title"), segments.NumberOfSegments, false);
				break;
			case UIButton button:
				foreach (var state in e.Elements("state"))
					if ((string)state.Attribute("title") is string title)
						button.SetTitle(title, (string)state.Attribute("key") == "normal" ? UIControlState.Normal
							: (string)state.Attribute("key") == "selected" ? UIControlState.Selected
							: (string)state.Attribute("key") == "disabled" ? UIControlState.Disabled : UIControlState.Highlighted);
				break;
			}
		}

		static double Num(XElement e, string attr) => double.Parse((string)e.Attribute(attr) ?? "0", CultureInfo.InvariantCulture);

		static void Connect(XElement e, object source, Dictionary<string, object> byId)
		{
			var connections = e.Element("connections");
			if (connections == null) return;
			foreach (var c in connections.Elements()) {
				byId.TryGetValue((string)c.Attribute("destination") ?? "", out var destination);
				if (c.Name.LocalName == "outlet" && destination != null)
					SetOutlet(source, (string)c.Attribute("property"), destination);
				else if (c.Name.LocalName == "action" && destination != null)
					ConnectAction(source, (string)c.Attribute("selector"), (string)c.Attribute("eventType"), destination);
			}
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// An outlet with no matching property or field, or one of the wrong type, is skipped
		/// silently. UIKit sets outlets by key-value coding and throws when the key is unknown.
		/// </summary>
		static void SetOutlet(object owner, string name, object value)
		{
			for (var t = owner.GetType(); t != null; t = t.BaseType) {
				var p = t.GetProperties(All | BindingFlags.DeclaredOnly).FirstOrDefault(x =>
					x.GetCustomAttributes(typeof(Foundation.OutletAttribute), false).Cast<Foundation.OutletAttribute>().Any(o => (o.Name ?? x.Name) == name)
					|| x.GetCustomAttributes(typeof(Foundation.ConnectAttribute), false).Cast<Foundation.ConnectAttribute>().Any(o => (o.Name ?? x.Name) == name));
				if (p == null && name == "view" && owner is UIViewController) p = typeof(UIViewController).GetProperty("View");
				if (p == null) p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(value)) { p.SetValue(owner, value); return; }
				var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
				if (f != null && f.FieldType.IsInstanceOfType(value)) { f.SetValue(owner, value); return; }
			}
		}

		static void ConnectAction(object source, string selector, string eventType, object target)
		{
			MethodInfo method = null;
			for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
				method = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(m =>
					m.GetCustomAttributes(typeof(Foundation.ExportAttribute), true).Cast<Foundation.ExportAttribute>().Any(a => a.Selector == selector));
			// An action whose selector no method exports is dropped. UIKit connects it anyway, and
			// sending it then raises an unrecognized-selector exception.
			if (method == null) return;
			EventHandler handler = (sender, args) => method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { sender });
			if (source is UIControl control) {
				var name = eventType == null ? "TouchUpInside" : char.ToUpperInvariant(eventType[0]) + eventType.Substring(1);
				control.AddTarget(handler, Enum.TryParse(name, out UIControlEvent ev) ? ev : UIControlEvent.TouchUpInside);
			} else if (source is UIBarButtonItem item) {
				item.Clicked += handler;
			}
		}
	}

	public partial class UINib : NSObject
	{
		UINib(string name, NSBundle bundle) { Name = name; Bundle = bundle; }
		public static UINib FromName(string name, NSBundle bundle) => new UINib(name, bundle);
		public string Name { get; }
		public NSBundle Bundle { get; }
	}

	public partial class UINib
	{
		/// <summary>Loads the nib (see NSBundle.LoadNib) and returns its top-level objects.</summary>
		public Foundation.NSObject[] Instantiate(Foundation.NSObject ownerOrNil, Foundation.NSDictionary optionsOrNil)
		{
			var objects = (Bundle ?? Foundation.NSBundle.MainBundle).LoadNib(Name, ownerOrNil, optionsOrNil);
			var result = new Foundation.NSObject[(int)objects.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = objects.GetItem<Foundation.NSObject>((nuint)i);
			return result;
		}
	}

	public partial class UIStoryboard : NSObject
	{
		readonly string path;
		UIStoryboard(string path) { this.path = path; }

		public static UIStoryboard FromName(string name, NSBundle storyboardBundleOrNil)
		{
			var path = (storyboardBundleOrNil ?? NSBundle.MainBundle).PathForResource(name, "storyboard")
				?? throw new FileNotFoundException("No storyboard named " + name, name + ".storyboard");
			return new UIStoryboard(path);
		}

		/// <summary>Makes the scene's controller whose storyboardIdentifier is <paramref name="identifier"/>.</summary>
		public UIViewController InstantiateViewController(string identifier)
		{
			var scene = XDocument.Load(path).Descendants("scene")
				.Select(s => s.Element("objects"))
				.FirstOrDefault(o => o != null && o.Elements().Any(e => (string)e.Attribute("storyboardIdentifier") == identifier))
				?? throw new ArgumentException("No scene with identifier " + identifier, nameof(identifier));
			var controller = NibLoader.Load(scene, null).OfType<UIViewController>().First();
			controller.Storyboard = this;
			return controller;
		}

	}

	/// <summary>Objects told when their nib has been loaded.</summary>
	interface IAwakeFromNib { void AwakeFromNib(); }
}
