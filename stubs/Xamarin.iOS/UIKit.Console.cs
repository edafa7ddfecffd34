// Stand-in for Xamarin.iOS: the device's display and touch screen, as a console. Each line read is one command,
// carried out on the main loop: `screen` prints what is on the screen as text; `tap`, `doubletap`, `type`, `return`, `row`,
// `switch`, `segment`, `date`, `pick`, `back` and `tab` touch it as a finger would; `wait N` lets N seconds pass;
// `quit` or the end of input ends the program. A touch outside the popover on top (and outside an alert over it) closes
// it first. Other code adds its own commands with AddCommand. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	/// <summary>
	/// The screen and its touches as lines of text. UIApplication.Main reads them from standard input when the
	/// program's own Main calls it; a test hands its own reader to Run.
	/// </summary>
	public static class DeviceConsole
	{
		static readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>();
		static readonly List<NSObject> onTop = new List<NSObject>();
		static readonly Dictionary<UIView, UIViewController> childViews = new Dictionary<UIView, UIViewController>();

		static DeviceConsole()
		{
			commands["screen"] = args => { foreach (var item in Screen().Where(i => i.Line != null)) Out.WriteLine(item.Line); };
			commands["tap"] = Tap;
			commands["doubletap"] = DoubleTap;
			commands["type"] = args => { var name = Split(ref args); Type(name, args); };
			commands["return"] = args => { var field = Find<UITextField>(args.Trim('"'), "return"); field?.ShouldReturn?.Invoke(field); };
			commands["row"] = Row;
			commands["switch"] = args => Set<UISwitch>("switch", args, "on|off", v => v == "on" || v == "off", (s, v) => s.On = v == "on");
			commands["segment"] = args => Set<UISegmentedControl>("segment", args, "N", v => int.TryParse(v, out var n) && n >= 0, (s, v) => s.SelectedSegment = int.Parse(v));
			commands["date"] = args => Set<UIDatePicker>("date", args, "yyyy-MM-dd HH:mm", v => DateTime.TryParseExact(v, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var _),
				(d, v) => d.Date = (NSDate)DateTime.ParseExact(v, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
			commands["pick"] = Pick;
			commands["back"] = args => Back();
			commands["tab"] = Tab;
		}

		/// <summary>Where the commands answer: the program's standard output, or the writer handed to Run.</summary>
		public static TextWriter Out { get; private set; } = Console.Out;

		/// <summary>Adds a command (a device's input, say): the handler gets the rest of the line and runs on the main loop.</summary>
		public static void AddCommand(string name, Action<string> handler) => commands[name] = handler;

		/// <summary>
		/// Adds one of several takers of a command (the devices a scan can reach, say): the one added last that takes
		/// the line (returns true) has it; when none does, one line says so.
		/// </summary>
		public static void AddCommand(string name, Func<string, bool> taker)
		{
			var next = commands.TryGetValue(name, out var earlier) ? earlier : args => Out.WriteLine("{0}: no device takes it now", name);
			commands[name] = args => { if (!taker(args)) next(args); };
		}

		/// <summary>What NAME (an outlet or field name, or a title) reaches on the screen now, or null; for a command's handler.</summary>
		public static object OnScreen(string name) => Find(name, i => i.Target != null)?.Target;

		/// <summary>
		/// Reads commands until the end of input or `quit`, each carried out on the main loop (`wait N` sleeps here,
		/// so that the main loop goes on), then stops the main loop, which ends UIApplication.Main.
		/// </summary>
		public static void Run(TextReader input, TextWriter output)
		{
			Out = output;
			try {
				for (string line; (line = input.ReadLine()) != null;) {
					var args = line.Trim();
					var name = Split(ref args);
					if (name == "quit") break;
					if (name == "wait") {
						if (double.TryParse(args, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Thread.Sleep(TimeSpan.FromSeconds(seconds));
						else Out.WriteLine("wait: \"{0}\" is not a number of seconds", args);
					} else if (name != "")
						UIApplication.MainLoop.Send(() => Execute(name, args));
				}
			} finally {
				// through the loop, so that a loop not yet running is stopped too
				UIApplication.MainLoop.Post(UIApplication.MainLoop.Stop);
			}
		}

		internal static void Start(TextReader input, TextWriter output) =>
			new Thread(() => Run(input, output)) { IsBackground = true, Name = "console" }.Start();

		/// <summary>A started app has nothing shown on top of its screen.</summary>
		internal static void Clear() { lock (onTop) onTop.Clear(); }

		/// <summary>An alert, action sheet or popover shown on top of the screen.</summary>
		internal static void Shown(NSObject overlay) { lock (onTop) { onTop.Remove(overlay); onTop.Add(overlay); } }

		internal static void Hidden(NSObject overlay) { lock (onTop) onTop.Remove(overlay); }

		/// <summary>The commands that touch the screen.</summary>
		static readonly string[] touches = { "tap", "doubletap", "type", "return", "row", "switch", "segment", "date", "pick", "slider", "draw", "back", "tab" };

		/// <summary>While set, the screen is this popover alone: what a touch inside it reaches.</summary>
		static UIPopoverController within;

		static void Execute(string name, string args)
		{
			if (commands.TryGetValue(name, out var command)) {
				if (touches.Contains(name)) CloseIfTouchedOutside(name, args);
				command(args);
			} else Out.WriteLine("unknown command \"{0}\" (commands: {1}, wait, quit)", name, string.Join(", ", commands.Keys));
		}

		/// <summary>A touch whose target is not in the popover on top, nor on what is presented over the screen, closes it first, as on the device.</summary>
		static void CloseIfTouchedOutside(string name, string args)
		{
			UIPopoverController popover;
			lock (onTop) popover = onTop.LastOrDefault() as UIPopoverController;
			if (popover == null) return;
			var rest = args;
			var first = Split(ref rest);
			Func<bool> found = () => name == "row" ? RowOf(args.Trim('"')) != null : name == "back" ? BackBar() != null : name == "tab" ? TabBar() != null
				: name == "pick" && rest == "" ? Find(null, i => i.Target is UIPickerView) != null : Find(first, i => true) != null;
			bool inside;
			within = popover;
			try { inside = found(); } finally { within = null; }
			// a controller presented over the screen (an alert) is above the popover too: a touch on it leaves the popover
			var root = UIApplication.SharedApplication.KeyWindow?.RootViewController;
			if (!inside && !Layer(root).Contains(root)) inside = found();
			if (!inside) popover.TouchedOutside();
		}

		/// <summary>Takes the first word (or "quoted words") off the line and returns it.</summary>
		static string Split(ref string args)
		{
			args = args.TrimStart();
			int end = args.StartsWith("\"") ? args.IndexOf('"', 1) : args.IndexOf(' ');
			if (end < 0) end = args.Length;
			var word = args.Substring(0, end).Trim('"');
			args = end < args.Length ? args.Substring(end + 1).Trim() : "";
			return word;
		}

		/// <summary>One line of the screen, with what a touch on it reaches.</summary>
		sealed class Item
		{
			public string Line;
			public string Name;
			public string Title;
			public object Target;
			public Action Tap;
			public NSIndexPath Row;
			public bool Blocks;
		}

		/// <summary>What is on the screen, top to bottom: the controllers shown, then what is shown on top of them.</summary>
		static List<Item> Screen()
		{
			var items = new List<Item>();
			if (within == null) AddControllers(UIApplication.SharedApplication.KeyWindow?.RootViewController, items);
			NSObject[] overlays;
			lock (onTop) overlays = within == null ? onTop.ToArray() : new NSObject[] { within };
			foreach (var overlay in overlays) {
				if (overlay is UIPopoverController popover) {
					items.Add(new Item { Line = "[popover]" });
					AddControllers(popover.ContentViewController, items);
				} else if (overlay is UIAlertView alert) {
					items.Add(new Item { Line = string.Format("[alert] \"{0}\": {1}", alert.Title, alert.Message), Blocks = true });
					var fields = alert.AlertViewStyle == UIAlertViewStyle.Default ? 0 : alert.AlertViewStyle == UIAlertViewStyle.LoginAndPasswordInput ? 2 : 1;
					for (int i = 0; i < fields; i++) AddView(alert.GetTextField(i), null, "  ", items);
					for (int i = 0; i < alert.ButtonCount; i++) { int index = i; AddButton(alert.ButtonTitle(i), () => alert.DismissWithClickedButtonIndex(index, true), items); }
				} else if (overlay is UIActionSheet sheet) {
					items.Add(new Item { Line = string.Format("[action sheet] \"{0}\"", sheet.Title), Blocks = true });
					for (int i = 0; i < sheet.ButtonTitles.Length; i++) { int index = i; AddButton(sheet.ButtonTitles[i], () => sheet.DismissWithClickedButtonIndex(index, true), items); }
				}
			}
			return items;
		}

		static void AddButton(string title, Action tap, List<Item> items) =>
			items.Add(new Item { Line = string.Format("  button \"{0}\"", title), Title = title, Tap = tap });

		/// <summary>
		/// The controllers a root shows: a navigation controller's top one, a tab bar controller's selected one,
		/// each pane of a split view; a controller presented from any of them covers them all. What is on the
		/// screen has its view loaded and laid out.
		/// </summary>
		static void AddControllers(UIViewController root, List<Item> items)
		{
			var shown = Layer(root);
			foreach (var controller in shown) { var _ = controller.View; controller.ViewWillLayoutSubviews(); controller.ViewDidLayoutSubviews(); }
			var outlets = new List<KeyValuePair<string, object>>();
			foreach (var controller in shown) AddOutlets(controller, outlets);
			foreach (var controller in shown) AddFields(controller, outlets);
			// a controller that holds others (not a navigation, tab or split one) shows their views among its own
			childViews.Clear();
			foreach (var child in shown.Where(c => !(c is UINavigationController || c is UITabBarController || c is UISplitViewController)).SelectMany(c => c.ChildViewControllers).Where(c => c.IsViewLoaded)) {
				childViews[child.View] = child;
				AddFields(child, outlets);
			}
			foreach (var controller in shown) {
				if (controller is UINavigationController nav) AddNavigation(nav, outlets, items);
				else if (controller is UITabBarController tabs)
					items.Add(new Item { Line = "[tabs] " + string.Join(", ", tabs.ViewControllers.Select((c, i) => string.Format("{0}{1} \"{2}\"{3}", i == tabs.SelectedIndex ? "*" : "", i, c.TabBarItem.Title ?? c.Title, Badge(c)))) });
				else if (controller is UIAlertController alert) {
					items.Add(new Item { Line = string.Format("[alert] \"{0}\": {1}", alert.Title, alert.Message), Blocks = true });
					foreach (var field in alert.TextFields) AddView(field, null, "  ", items);
					foreach (var action in alert.Actions) AddButton(action.Title, () => alert.DismissViewController(true, () => action.Handler?.Invoke(action)), items);
				} else if (!(controller is UISplitViewController)) {
					items.Add(new Item { Line = "[screen] " + UIViewController.Describe(controller) });
					// a table view controller's view is its table
					foreach (var view in controller.View is UITableView ? new[] { controller.View } : Ordered(controller.View.Subviews)) AddView(view, outlets, "  ", items);
				}
			}
		}

		static List<UIViewController> Layer(UIViewController root)
		{
			var shown = new List<UIViewController>();
			// a controller presented from one shown, or from a child controller whose view one shown holds
			for (var next = root; next != null; next = shown.Concat(shown.SelectMany(c => c.ChildViewControllers)).Select(c => c.PresentedViewController).FirstOrDefault(p => p != null && p.Popover == null)) {
				shown.Clear();
				Open(next, shown);
			}
			return shown;
		}

		static void Open(UIViewController controller, List<UIViewController> shown)
		{
			if (controller == null) return;
			shown.Add(controller);
			if (controller is UINavigationController nav) Open(nav.TopViewController, shown);
			else if (controller is UITabBarController tabs) Open(tabs.SelectedViewController, shown);
			else if (controller is UISplitViewController split) foreach (var pane in split.ViewControllers) Open(pane, shown);
		}

		/// <summary>The outlets (as the nib loader sets them) of a controller and of the child controllers whose views it holds.</summary>
		static void AddOutlets(UIViewController controller, List<KeyValuePair<string, object>> outlets)
		{
			AddOutletsOf(controller, typeof(UIViewController), outlets);
			if (!(controller is UINavigationController || controller is UITabBarController || controller is UISplitViewController))
				foreach (var child in controller.ChildViewControllers) AddOutlets(child, outlets);
		}

		/// <summary>The outlets of a controller or of a view loaded from its nib (a cell), declared below the stand-in's type.</summary>
		static void AddOutletsOf(object owner, Type stop, List<KeyValuePair<string, object>> outlets)
		{
			for (var type = owner.GetType(); type != null && type != stop && type.Assembly != stop.Assembly; type = type.BaseType)
				foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var outlet = property.GetCustomAttributes(typeof(OutletAttribute), false).Cast<OutletAttribute>().FirstOrDefault();
					var value = outlet == null || property.GetIndexParameters().Length > 0 || !property.CanRead ? null : property.GetValue(owner);
					if (value != null) outlets.Add(new KeyValuePair<string, object>(outlet.Name ?? property.Name, value));
				}
		}

		/// <summary>For a screen built in code: the names of the controller's fields that hold its views and buttons.</summary>
		static void AddFields(UIViewController controller, List<KeyValuePair<string, object>> names)
		{
			for (var type = controller.GetType(); type != typeof(UIViewController); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((typeof(UIView).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(UIBarButtonItem)) && field.GetValue(controller) is object value)
						names.Add(new KeyValuePair<string, object>(field.Name, value));
		}

		static void AddNavigation(UINavigationController nav, List<KeyValuePair<string, object>> names, List<Item> items)
		{
			var top = nav.TopViewController;
			if (top == null) return;
			var item = top.NavigationItem;
			if (!nav.NavigationBarHidden) {
				items.Add(new Item { Line = Quote("[navigation bar]", item.Title ?? top.Title) });
				if (nav.ViewControllers.Length > 1 && item.ShowsBackButton) items.Add(new Item { Line = "  back" });
				foreach (var bar in item.LeftBarButtonItems.Concat(item.RightBarButtonItems ?? (item.RightBarButtonItem == null ? new UIBarButtonItem[0] : new[] { item.RightBarButtonItem })))
					AddBarButton(bar, NameOf(names, bar), items);
			}
			if (!nav.ToolbarHidden && top.ToolbarItems != null) {
				items.Add(new Item { Line = "[toolbar]" });
				foreach (var bar in top.ToolbarItems) AddBarButton(bar, NameOf(names, bar), items);
			}
		}

		static void AddBarButton(UIBarButtonItem bar, string name, List<Item> items)
		{
			if (bar.SystemItem == UIBarButtonSystemItem.FlexibleSpace || bar.SystemItem == UIBarButtonSystemItem.FixedSpace) return;
			var title = bar.Title ?? (bar.CustomView as UIButton)?.CurrentTitle ?? (bar.Image == null && bar.CustomView == null ? bar.SystemItem.ToString() : null);
			var line = "  " + (name == null ? "" : name + ": ") + "bar button" + (title == null ? "" : " \"" + title + "\"") + (bar.Enabled ? "" : " (disabled)");
			Action tap = () => { if (bar.CustomView is UIButton button) button.SendActionForControlEvents(UIControlEvent.TouchUpInside); else bar.SendClicked(); };
			items.Add(new Item { Line = line, Name = name, Title = title, Target = bar, Tap = bar.Enabled ? tap : null });
		}

		static string NameOf(List<KeyValuePair<string, object>> names, object target) => names?.FirstOrDefault(o => ReferenceEquals(o.Value, target)).Key;

		/// <summary>Subviews top to bottom, then left to right.</summary>
		static IEnumerable<UIView> Ordered(UIView[] views) => views.OrderBy(v => (double)v.Frame.Y).ThenBy(v => (double)v.Frame.X);

		/// <summary>A visible view that shows something gets a line (after its outlet name); the views it holds follow.</summary>
		static void AddView(UIView view, List<KeyValuePair<string, object>> outlets, string indent, List<Item> items)
		{
			if (view == null || view.Hidden || view.Alpha <= 0) return;
			if (childViews.TryGetValue(view, out var held)) items.Add(new Item { Line = indent + "[screen] " + UIViewController.Describe(held) });
			var name = NameOf(outlets, view) ?? view.AccessibilityIdentifier ?? NameOf(cellOutlets, view);
			var outerCellOutlets = cellOutlets;
			// a card that is another controller's view names what it holds by that controller's outlets
			if (view.Controller != null) {
				var own = new List<KeyValuePair<string, object>>();
				AddOutlets(view.Controller, own);
				outlets = (outlets ?? new List<KeyValuePair<string, object>>()).Concat(own).ToList();
			} else if (view.GetType().Assembly != typeof(UIView).Assembly) {
				// a cell of the app's own (a card from its nib) names what it holds by its outlets, after their own names
				var own = new List<KeyValuePair<string, object>>();
				AddOutletsOf(view, typeof(UIView), own);
				if (own.Count > 0) cellOutlets = (cellOutlets ?? new List<KeyValuePair<string, object>>()).Concat(own).ToList();
			}
			var what = Describe(view);
			string title = null;
			Action tap = null;
			if (view is UIButton button) {
				title = button.CurrentTitle;
				if (button.Enabled) tap = () => button.SendActionForControlEvents(UIControlEvent.TouchUpInside);
			} else if (view.GestureRecognizers.OfType<UITapGestureRecognizer>().Any())
				tap = () => { foreach (var r in view.GestureRecognizers.OfType<UITapGestureRecognizer>().ToList()) r.TapAt(new CGPoint(view.Bounds.Width / 2, view.Bounds.Height / 2)); };
			// a named view that takes a tap, or a finger's touches (a drawing pad: `draw`), is shown as a view;
			// a label that takes a tap goes by its text too
			if (what == null && name != null && (tap != null || view.GetType().GetMethod("TouchesBegan").DeclaringType.Assembly != typeof(UIView).Assembly)) what = "view";
			if (what != null)
				items.Add(new Item { Line = indent + (name == null ? "" : name + ": ") + what, Name = name, Title = title ?? (view as UITextField)?.Placeholder ?? (tap == null ? null : (view as UILabel)?.Text), Target = view, Tap = tap });
			if (view is UITableView table) AddRows(table, indent + "  ", items);
			else if (view is MapKit.MKMapView map) AddPins(map, indent + "  ", items);
			else if (view is UIToolbar toolbar) foreach (var bar in toolbar.Items ?? new UIBarButtonItem[0]) AddBarButton(bar, NameOf(outlets, bar), items);
			else if (!(view is UITextField || view is UIPickerView || view is UIDatePicker || view is UISegmentedControl))
				foreach (var sub in Ordered(view.Subviews)) AddView(sub, outlets, indent, items);
			cellOutlets = outerCellOutlets;
		}

		/// <summary>The outlets of the app's cells that hold the view being listed.</summary>
		[ThreadStatic] static List<KeyValuePair<string, object>> cellOutlets;

		static string Describe(UIView view)
		{
			switch (view) {
			case UILabel label: return string.IsNullOrEmpty(label.Text) ? null : Quote("label", label.Text);
			case UIButton button: return Quote("button", button.CurrentTitle ?? (button.ButtonType == UIButtonType.ContactAdd ? "+" : null)) + (button.Enabled ? "" : " (disabled)") + (button.Selected ? " (selected)" : "");
			case UITextField field: return Quote("text field", field.Text ?? "") + (string.IsNullOrEmpty(field.Placeholder) ? "" : " (" + field.Placeholder + ")") + (field.Enabled ? "" : " (disabled)");
			case UITextView text: return Quote("text view", text.Text ?? "");
			case UISwitch toggle: return "switch " + (toggle.On ? "on" : "off");
			case UISegmentedControl segments:
				return "segments " + string.Join(", ", Enumerable.Range(0, (int)segments.NumberOfSegments).Select(i => (i == segments.SelectedSegment ? "*" : "") + i + " \"" + segments.TitleAt(i) + "\""));
			case UIDatePicker date: return "date " + ((DateTime)date.Date).ToLocalTime().ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
			case UIPickerView picker:
				// a wheel a component, " | " between them
				var wheels = picker.Model == null ? 1 : Math.Max(1, (int)picker.Model.GetComponentCount(picker));
				return "picker " + string.Join(" | ", Enumerable.Range(0, wheels).Select(c => string.Join(", ", Enumerable.Range(0, picker.Model == null ? 0 : (int)picker.Model.GetRowsInComponent(picker, c))
					.Select(i => (i == picker.SelectedRowInComponent(c) ? "*" : "") + i + " \"" + picker.Model.GetTitle(picker, i, c) + "\""))));
			case UISlider slider: return "slider " + slider.Value.ToString(CultureInfo.InvariantCulture);
			case UIStepper stepper: return "stepper " + stepper.Value.ToString(CultureInfo.InvariantCulture);
			case UITableView table: return "table";
			case UIWebView web: return web.HtmlContent == null ? null : Quote("web view", System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(web.HtmlContent, "<[^>]*>", " "), @"\s+", " ").Trim());
			case MapKit.MKMapView map: return "map";
			default: return null;
			}
		}

		static string Quote(string what, string text) => text == null ? what : what + " \"" + text + "\"";

		/// <summary>A tab's badge (its own, else its navigation root's), as " (badge N)".</summary>
		static string Badge(UIViewController tab)
		{
			var badge = tab.TabBarItem.BadgeValue ?? ((tab as UINavigationController)?.ViewControllers.FirstOrDefault()?.TabBarItem.BadgeValue);
			return badge == null ? "" : " (badge " + badge + ")";
		}

		/// <summary>A table's rows as its source gives them: section headers, then each row's cell, numbered section.row.</summary>
		static void AddRows(UITableView table, string indent, List<Item> items)
		{
			if (table.Source == null) return;
			var paths = Enumerable.Range(0, (int)table.NumberOfSections())
				.SelectMany(s => Enumerable.Range(0, (int)table.NumberOfRowsInSection(s)).Select(r => NSIndexPath.FromRowSection(r, s))).ToList();
			// a table coming on the screen loads its rows
			if (paths.Any(p => table.CellAt(p) == null)) table.ReloadData();
			AddView(table.TableHeaderView, null, indent, items);
			for (nint section = 0; section < table.NumberOfSections(); section++) {
				var header = table.Source.TitleForHeader(table, section);
				if (header != null) items.Add(new Item { Line = indent + "-- " + header });
				// a header view of the section's own: one "--" line, which goes by its label and taps its button
				if (table.Source.GetViewForHeader(table, section) is UIView headerView) {
					var parts = new List<Item>();
					AddView(headerView, null, "", parts);
					var button = parts.FirstOrDefault(p => p.Tap != null);
					items.Add(new Item { Line = indent + "-- " + string.Join(" | ", parts.Select(p => p.Line)), Name = (parts.Select(p => p.Target).OfType<UILabel>().FirstOrDefault())?.Text, Target = button?.Target, Tap = button?.Tap });
				}
				foreach (var path in paths.Where(p => p.Section == section)) {
					var texts = new List<Item>();
					AddView(table.CellAt(path), null, "", texts);
					AddView(table.CellAt(path)?.AccessoryView, null, "", texts);
					items.Add(new Item { Line = string.Format("{0}{1}.{2} {3}", indent, path.Section, path.Row, string.Join(" | ", texts.Select(t => t.Line))), Target = table, Row = path });
					// the row's fields and controls take typing and touches too (they print with the row), also as "S.R NAME"
					items.AddRange(texts.Where(t => t.Target is UIControl || t.Target is UITextView).SelectMany(t => new[] { t.Name, path.Section + "." + path.Row + " " + t.Name }
						.Select(name => new Item { Name = name, Title = t.Title, Target = t.Target, Tap = t.Tap })));
				}
			}
			AddView(table.TableFooterView, null, indent, items);
		}

		/// <summary>A map's pins (not the user's location): title, subtitle and place; a tap on one selects it.</summary>
		static void AddPins(MapKit.MKMapView map, string indent, List<Item> items)
		{
			foreach (var pin in map.Annotations.Where(a => !(a is MapKit.MKUserLocation))) {
				var line = string.Format(CultureInfo.InvariantCulture, "{0}pin {1}{2} ({3:0.00000}, {4:0.00000})", indent, Quote("", pin.Title).Trim(),
					string.IsNullOrEmpty(pin.Subtitle) ? "" : " " + pin.Subtitle, pin.Coordinate.Latitude, pin.Coordinate.Longitude);
				items.Add(new Item { Line = line, Title = pin.Title, Target = pin, Tap = () => map.SelectAnnotation(pin, true) });
			}
		}

		/// <summary>The items a touch can reach, the top one first: only an alert's or action sheet's while one is on top.</summary>
		static IEnumerable<Item> Reachable()
		{
			var items = Screen();
			var blocking = items.FindLastIndex(i => i.Blocks);
			return items.Skip(Math.Max(blocking, 0)).Reverse();
		}

		static Item Find(string name, Func<Item, bool> kind)
		{
			var items = Reachable().Where(kind).ToList();
			return items.FirstOrDefault(i => i.Name == name) ?? items.FirstOrDefault(i => i.Title == name);
		}

		/// <summary>The control named NAME on the screen, or null after a line saying why.</summary>
		static T Find<T>(string name, string command) where T : class
		{
			var item = Find(name, i => i.Target is T);
			if (item == null) { Out.WriteLine("{0}: no {1} \"{2}\" on the screen", command, typeof(T).Name, name); return null; }
			if (item.Target is UIControl control && !control.Enabled) { Out.WriteLine("{0}: \"{1}\" is not enabled", command, name); return null; }
			return (T)item.Target;
		}

		static void Tap(string name)
		{
			name = name.Trim('"');
			var item = Find(name, i => i.Name != null || i.Title != null);
			if (item == null) Out.WriteLine("tap: \"{0}\" is not on the screen", name);
			else if (item.Target is UITextField field) BeginEditing(field);
			else if (item.Tap == null) Out.WriteLine("tap: \"{0}\" does nothing (not enabled)", name);
			else item.Tap();
		}

		/// <summary>Two taps in quick succession: the second touch down is a repeated one (TouchDownRepeat).</summary>
		static void DoubleTap(string name)
		{
			name = name.Trim('"');
			var item = Find(name, i => i.Target is UIControl);
			if (item == null) Out.WriteLine("doubletap: \"{0}\" is not on the screen", name);
			// a finger's touch reaches no control that is disabled or in a view that takes no touches
			else if (!((UIControl)item.Target).Enabled || Enclosing((UIView)item.Target).Any(v => !v.UserInteractionEnabled))
				Out.WriteLine("doubletap: \"{0}\" does nothing (not enabled)", name);
			else {
				var control = (UIControl)item.Target;
				control.SendActionForControlEvents(UIControlEvent.TouchDown | UIControlEvent.TouchUpInside);
				control.SendActionForControlEvents(UIControlEvent.TouchDown | UIControlEvent.TouchDownRepeat | UIControlEvent.TouchUpInside);
			}
		}

		static IEnumerable<UIView> Enclosing(UIView view)
		{
			for (; view != null; view = view.Superview) yield return view;
		}

		static UIView editing;

		/// <summary>A finger on a text field or view: the one being edited before ends its editing.</summary>
		static bool BeginEditing(UIView view)
		{
			if (editing == view && view.IsFirstResponder) return true;
			if (editing is UITextField previous && previous.IsFirstResponder) {
				previous.ResignFirstResponder();
				previous.SendActionForControlEvents(UIControlEvent.EditingDidEnd);
				previous.Delegate?.EditingEnded(previous);
			} else if (editing is UITextView text && text.IsFirstResponder) {
				text.ResignFirstResponder();
				text.EndEditing(true);
			}
			editing = view;
			if (view is UITextField field) {
				if (field.ShouldBeginEditing != null && !field.ShouldBeginEditing(field)) return false;
				field.BecomeFirstResponder();
				field.SendActionForControlEvents(UIControlEvent.EditingDidBegin);
				field.Delegate?.EditingStarted(field);
			} else view.BecomeFirstResponder();
			return true;
		}

		/// <summary>Types the text in place of the field's, as the keyboard would.</summary>
		static void Type(string name, string text)
		{
			var item = Find(name, i => i.Target is UITextField || i.Target is UITextView);
			if (item == null) { Out.WriteLine("type: no text field \"{0}\" on the screen", name); return; }
			if (item.Target is UITextView view) {
				BeginEditing(view);
				view.Text = text;
				NSNotificationCenter.DefaultCenter.PostNotificationName("UITextViewTextDidChangeNotification", view);
				return;
			}
			var field = (UITextField)item.Target;
			if (!field.Enabled || !BeginEditing(field)) { Out.WriteLine("type: \"{0}\" takes no text", name); return; }
			var old = field.Text ?? "";
			if (field.ShouldChangeCharacters != null && !field.ShouldChangeCharacters(field, new NSRange(0, old.Length), text)) { Out.WriteLine("type: \"{0}\" refused \"{1}\"", name, text); return; }
			field.Text = text;
			field.SendActionForControlEvents(UIControlEvent.EditingChanged);
			NSNotificationCenter.DefaultCenter.PostNotificationName("UITextFieldTextDidChangeNotification", field);
		}

		/// <summary>Sets a control (NAME VALUE) and raises ValueChanged.</summary>
		static void Set<T>(string command, string args, string form, Func<string, bool> valid, Action<T, string> set) where T : UIControl
		{
			var name = Split(ref args);
			if (!valid(args)) { Out.WriteLine("{0}: give {1} after the name, not \"{2}\"", command, form, args); return; }
			var control = Find<T>(name, command);
			if (control == null) return;
			if (control is UISegmentedControl segments && int.Parse(args) >= segments.NumberOfSegments) { Out.WriteLine("segment: \"{0}\" has {1} segments", name, segments.NumberOfSegments); return; }
			set(control, args);
			control.SendActionForControlEvents(UIControlEvent.ValueChanged);
		}

		static void Pick(string args)
		{
			var name = Split(ref args);
			// `pick ROW`: the picker on top, named or not (a popover's has no outlet name)
			if (args == "") { args = name; name = null; }
			var picker = Find<UIPickerView>(name, "pick");
			if (picker == null) return;
			// `pick NAME ROW COMPONENT`: a row of another wheel than the first
			var parts = args.Split(' ');
			int component = 0;
			if (parts.Length == 2 && int.TryParse(parts[1], out component)) args = parts[0];
			if (!int.TryParse(args, out var row) || row < 0 || picker.Model == null || component < 0 || row >= picker.Model.GetRowsInComponent(picker, component)) Out.WriteLine("pick: \"{0}\" has no row \"{1}\"", name, args);
			else picker.SendPicked(row, component);
		}

		/// <summary>Selects a row (SECTION.ROW, or the first row showing TEXT) of the top table, as a finger would.</summary>
		static void Row(string which)
		{
			which = which.Trim('"');
			var row = RowOf(which);
			if (row == null) Out.WriteLine("row: no row \"{0}\" on the screen", which);
			else ((UITableView)row.Target).SendRowSelected(row.Row);
		}

		static Item RowOf(string which)
		{
			var rows = Reachable().Where(i => i.Row != null).ToList();
			return rows.FirstOrDefault(i => i.Row.Section + "." + i.Row.Row == which) ?? rows.FirstOrDefault(i => i.Line.Contains("\"" + which + "\""))
				?? rows.FirstOrDefault(i => i.Line.IndexOf(which, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		// the last navigation bar shown that has a back button (a split view shows two)
		static UINavigationController BackBar() => Shown().OfType<UINavigationController>().LastOrDefault(n => n.ViewControllers.Length > 1 && !n.NavigationBarHidden
			&& n.TopViewController.NavigationItem.ShowsBackButton);

		static UITabBarController TabBar() => Shown().OfType<UITabBarController>().LastOrDefault();

		static void Back()
		{
			var nav = BackBar();
			if (nav == null)
				Out.WriteLine("back: there is no back button on the screen");
			else nav.PopViewController(true);
		}

		static void Tab(string args)
		{
			var tabs = TabBar();
			if (tabs == null) Out.WriteLine("tab: there is no tab bar on the screen");
			else if (!int.TryParse(args, out var index) || index < 0 || index >= tabs.ViewControllers.Length) Out.WriteLine("tab: there is no tab \"{0}\"", args);
			else tabs.SelectedIndex = index;
		}

		/// <summary>The controllers on the screen, as AddControllers finds them (a popover's last).</summary>
		static List<UIViewController> Shown()
		{
			var roots = new List<UIViewController> { within == null ? UIApplication.SharedApplication.KeyWindow?.RootViewController : null };
			lock (onTop) roots.AddRange(onTop.OfType<UIPopoverController>().Where(p => within == null || p == within).Select(p => p.ContentViewController));
			return roots.SelectMany(Layer).ToList();
		}
	}
}
