// Stand-in for Xamarin.iOS: the UIKit members the rest of the UI library (005: alerts, checklists, truck list,
// driver messages) calls. Nothing is drawn; properties keep what is set; a shown alert or action sheet prints
// one line with its title and message; an action sheet raises Clicked when a button index is given.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public enum UIAlertControllerStyle { ActionSheet, Alert }
	public enum UIControlContentVerticalAlignment { Center, Top, Bottom, Fill }
	public enum UIFontWeight { UltraLight, Thin, Light, Regular, Medium, Semibold, Bold, Heavy, Black }
	public enum UIImageRenderingMode { Automatic, AlwaysOriginal, AlwaysTemplate }

	public partial class UIFont
	{
		public static UIFont SystemFontOfSize(nfloat size, UIFontWeight weight) => weight >= UIFontWeight.Semibold ? BoldSystemFontOfSize(size) : SystemFontOfSize(size);
	}

	public partial class UIImage
	{
		public UIImageRenderingMode RenderingMode { get; private set; }

		public UIImage ImageWithRenderingMode(UIImageRenderingMode renderingMode)
		{
			var image = (UIImage)MemberwiseClone();
			image.RenderingMode = renderingMode;
			return image;
		}
	}

	public partial class UIView
	{
		/// <summary>UIKit's default margins of 8 points on each side.</summary>
		public virtual UIEdgeInsets LayoutMargins { get; set; } = new UIEdgeInsets(8, 8, 8, 8);

		/// <summary>The rect given in this view's coordinates, in those of another view (null: the window).</summary>
		public CGRect ConvertRectToView(CGRect rect, UIView view)
		{
			var from = OriginInWindow(this);
			var to = view == null ? CGPoint.Empty : OriginInWindow(view);
			return new CGRect(rect.X + from.X - to.X, rect.Y + from.Y - to.Y, rect.Width, rect.Height);
		}

		static CGPoint OriginInWindow(UIView view)
		{
			nfloat x = 0, y = 0;
			for (var v = view; v != null && !(v is UIWindow); v = v.Superview) { x += v.Frame.X; y += v.Frame.Y; }
			return new CGPoint(x, y);
		}
	}

	public partial class UIControl
	{
		public virtual UIControlContentVerticalAlignment ContentVerticalAlignment { get; set; }
	}

	public partial class UITableView
	{
		public virtual UIView TableHeaderView { get; set; }
		public virtual UIView TableFooterView { get; set; }
	}

	public partial class UINavigationController
	{
		public UIViewController PopViewControllerAnimated(bool animated) => PopViewController(animated);
	}
	public enum UIAlertActionStyle { Default, Cancel, Destructive }

	public partial class UITableViewSource
	{
		public virtual void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		public virtual void AccessoryButtonTapped(UITableView tableView, NSIndexPath rowIndexPath) { }
	}

	public partial class UIViewController
	{
		public virtual void ViewDidLayoutSubviews() { }
	}

	public partial class UISegmentedControl : UIControl
	{
	}

	/// <summary>Where a popover points: keeps what is set.</summary>
	public partial class UIPopoverPresentationController : NSObject
	{
		public UIView SourceView { get; set; }
		public CGRect SourceRect { get; set; }
		public UIBarButtonItem BarButtonItem { get; set; }
	}

	public partial class UIAlertAction : NSObject
	{
		readonly Dictionary<string, NSObject> values = new Dictionary<string, NSObject>();

		public string Title { get; private set; }
		public UIAlertActionStyle Style { get; private set; }
		public Action<UIAlertAction> Handler { get; private set; }

		public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) =>
			new UIAlertAction { Title = title, Style = style, Handler = handler };

		/// <summary>Key-value coding: the value is kept under the key.</summary>
		public void SetValueForKey(NSObject value, NSString key) => values[key.ToString()] = value;
		public NSObject ValueForKey(NSString key) => values.TryGetValue(key.ToString(), out var v) ? v : null;
	}

	/// <summary>An alert or action sheet; presenting it prints its title and message.</summary>
	public partial class UIAlertController : UIViewController
	{
		readonly List<UIAlertAction> actions = new List<UIAlertAction>();

		public string Message { get; set; }
		public UIAlertControllerStyle PreferredStyle { get; private set; }
		public UIAlertAction[] Actions => actions.ToArray();
		public UIPopoverPresentationController PopoverPresentationController { get; } = new UIPopoverPresentationController();

		public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle) =>
			new UIAlertController { Title = title, Message = message, PreferredStyle = preferredStyle };

		public void AddAction(UIAlertAction action) => actions.Add(action);

		public override void ViewDidAppear(bool animated) => Console.WriteLine("[alert] " + Title + ": " + Message);
	}

	/// <summary>An action sheet: keeps its buttons; ShowInView prints its title and buttons.</summary>
	public partial class UIActionSheet : UIView
	{
		readonly List<string> buttons = new List<string>();

		public string Title { get; set; }
		public nint CancelButtonIndex { get; set; } = -1;
		public string[] ButtonTitles => buttons.ToArray();
		public event EventHandler<UIButtonEventArgs> Clicked;

		public nint Add(string title)
		{
			buttons.Add(title);
			return buttons.Count - 1;
		}

		public void ShowInView(UIView view) => Console.WriteLine("[action sheet] " + Title + ": " + string.Join(" | ", buttons));

		/// <summary>As a tap on the button: raises Clicked.</summary>
		public void DismissWithClickedButtonIndex(nint buttonIndex, bool animated) => Clicked?.Invoke(this, new UIButtonEventArgs(buttonIndex));
	}
}

namespace Foundation
{
	[Flags]
	public enum NSStringDrawingOptions { UsesLineFragmentOrigin = 1, UsesFontLeading = 2, UsesDeviceMetrics = 8, TruncatesLastVisibleLine = 32 }
	public enum NSDateFormatterStyle { None, Short, Medium, Long, Full }
	public enum NSFormattingContext { Unknown = 0, Dynamic = 1, Standalone = 2, ListItem = 3, BeginningOfSentence = 4, MiddleOfSentence = 5 }

	public partial class NSStringDrawingContext : NSObject { }

	public partial class NSString
	{
		/// <summary>The text's size when wrapped at the given width, measured as UIStringDrawing measures a line.</summary>
		public CGRect GetBoundingRect(CGSize size, NSStringDrawingOptions options, UIKit.UIStringAttributes attributes, NSStringDrawingContext context)
		{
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

	/// <summary>Formats dates in the local time zone with the current culture's patterns.</summary>
	public partial class NSDateFormatter : NSObject
	{
		public NSDateFormatterStyle DateStyle { get; set; }
		public NSDateFormatterStyle TimeStyle { get; set; }
		public NSFormattingContext FormattingContext { get; set; }

		public string StringFor(NSObject value)
		{
			if (!(value is NSDate date)) return null;
			var local = ((DateTime)date).ToLocalTime();
			var datePattern = new[] { "", "d", "MMM d, yyyy", "MMMM d, yyyy", "D" }[(int)DateStyle];
			var timePattern = new[] { "", "t", "T", "T", "T" }[(int)TimeStyle];
			return string.Join(" ", new[] { datePattern, timePattern }.Where(p => p.Length > 0).Select(p => local.ToString(p)));
		}
	}
}

namespace CoreGraphics
{
	public partial class CGContext
	{

		// Paths and painting: nothing is drawn.
		public void AddRect(CGRect rect) { }
		public void AddEllipseInRect(CGRect rect) { }
		public void AddLineToPoint(nfloat x, nfloat y) { }
		public void FillPath() { }
	}
}
