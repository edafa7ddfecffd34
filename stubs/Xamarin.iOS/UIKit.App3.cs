// Stand-in for Xamarin.iOS: the UIKit members the app's map, GPS track, route, disposal, tip, fuel, bin and other
// screens (002) call. Nothing is drawn; controls keep what is set and raise their events when triggered; an alert
// or action sheet prints one line when shown and raises Clicked when a button is tapped.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public enum UITableViewCellEditingStyle { None, Delete, Insert }

	public partial class UIView
	{
		public UIView(IntPtr handle) : this() { }
	}

	public partial class UIViewController
	{
		public UIViewController(IntPtr handle) : this() { }
		public virtual void ViewDidLayoutSubviews() { }
	}

	public partial class UITableViewSource
	{
		public virtual void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
		public virtual void MoveRow(UITableView tableView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath) { }
		public virtual void AccessoryButtonTapped(UITableView tableView, NSIndexPath indexPath) { }
	}

	/// <summary>An on/off switch: keeps its state; SetState raises ValueChanged as a tap would not.</summary>
	public partial class UISwitch : UIControl
	{
		public UISwitch() { }
		public UISwitch(CGRect frame) : base(frame) { }
		public virtual bool On { get; set; }
		public virtual void SetState(bool newState, bool animated) { On = newState; }
	}

	/// <summary>A row of segments: keeps its titles and the selected one.</summary>
	public partial class UISegmentedControl : UIControl
	{
		readonly System.Collections.Generic.List<string> titles = new System.Collections.Generic.List<string>();

		public UISegmentedControl() { }
		public virtual nint SelectedSegment { get; set; } = -1;
		public nint NumberOfSegments => titles.Count;
		public void InsertSegment(string title, nint pos, bool animated) => titles.Insert((int)Math.Min((long)pos, titles.Count), title);
		public void SetTitle(string title, nint segment) => titles[(int)segment] = title;
		public string TitleAt(nint segment) => titles[(int)segment];
		public void RemoveAllSegments() => titles.Clear();
	}

	/// <summary>A progress bar: keeps its progress (0 to 1).</summary>
	public partial class UIProgressView : UIView
	{
		public UIProgressView() { }
		public UIProgressView(CGRect frame) : base(frame) { }
		public virtual float Progress { get; set; }
		public void SetProgress(float progress, bool animated) => Progress = progress;
	}

	public partial class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; }
	}

	/// <summary>An alert: showing it prints its title and message; TapButton raises Clicked, as a tap would.</summary>
	public partial class UIAlertView : UIView
	{
		readonly System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();

		public UIAlertView(string title, string message, NSObject del, string cancelButtonTitle, params string[] otherButtons)
		{
			Title = title;
			Message = message;
			if (cancelButtonTitle != null) { CancelButtonIndex = buttons.Count; buttons.Add(cancelButtonTitle); }
			buttons.AddRange(otherButtons ?? new string[0]);
		}

		public string Title { get; set; }
		public string Message { get; set; }
		public nint CancelButtonIndex { get; set; } = -1;
		public bool Visible { get; private set; }
		public event EventHandler<UIButtonEventArgs> Clicked;
		public event EventHandler<UIButtonEventArgs> Dismissed;

		public nint AddButton(string title) { buttons.Add(title); return buttons.Count - 1; }
		public string ButtonTitle(nint index) => buttons[(int)index];

		public void Show()
		{
			Visible = true;
			Console.WriteLine("[alert] " + Title + ": " + Message);
		}

		public void TapButton(nint index)
		{
			Visible = false;
			var args = new UIButtonEventArgs(index);
			Clicked?.Invoke(this, args);
			Dismissed?.Invoke(this, args);
		}
	}

	/// <summary>An action sheet: showing it prints its title; TapButton raises Clicked, as a tap would.</summary>
	public partial class UIActionSheet : UIView
	{
		readonly System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();

		public UIActionSheet(string title) { Title = title; }
		public UIActionSheet(string title, NSObject del, string cancelTitle, string destroy, params string[] other) : this(title)
		{
			if (destroy != null) { DestructiveButtonIndex = buttons.Count; buttons.Add(destroy); }
			buttons.AddRange(other ?? new string[0]);
			if (cancelTitle != null) { CancelButtonIndex = buttons.Count; buttons.Add(cancelTitle); }
		}

		public string Title { get; set; }
		public nint CancelButtonIndex { get; set; } = -1;
		public nint DestructiveButtonIndex { get; set; } = -1;
		public bool Visible { get; private set; }
		public event EventHandler<UIButtonEventArgs> Clicked;

		public nint AddButton(string title) { buttons.Add(title); return buttons.Count - 1; }
		public string ButtonTitle(nint index) => buttons[(int)index];

		public void ShowInView(UIView view) { Visible = true; Console.WriteLine("[action sheet] " + Title); }
		public void ShowFrom(CGRect rect, UIView inView, bool animated) => ShowInView(inView);

		public void TapButton(nint index)
		{
			Visible = false;
			Clicked?.Invoke(this, new UIButtonEventArgs(index));
		}
	}

	public partial class UIDocumentInteractionControllerDelegate : NSObject
	{
		public virtual UIViewController ViewControllerForPreview(UIDocumentInteractionController controller) => null;
	}

	/// <summary>Previews a file: presenting the preview prints one line, as a presented controller does.</summary>
	public partial class UIDocumentInteractionController : NSObject
	{
		public static UIDocumentInteractionController FromUrl(NSUrl url) => new UIDocumentInteractionController { Url = url };
		public NSUrl Url { get; set; }
		public UIDocumentInteractionControllerDelegate Delegate { get; set; }

		public bool PresentPreview(bool animated)
		{
			if (Delegate?.ViewControllerForPreview(this) == null) return false;
			Console.WriteLine("[preview] " + Url);
			return true;
		}
	}
	public delegate bool UITextFieldCondition(UITextField textField);

	public partial class UIApplication
	{
		public bool IdleTimerDisabled { get; set; }
	}

	/// <summary>The bar items a controller shows in its navigation bar: keeps what is set.</summary>
	public partial class UINavigationItem : NSObject
	{
		public string Title { get; set; }
		public UIBarButtonItem LeftBarButtonItem { get; set; }
		public UIBarButtonItem RightBarButtonItem { get; set; }
		public void SetLeftBarButtonItem(UIBarButtonItem item, bool animated) => LeftBarButtonItem = item;
		public void SetRightBarButtonItem(UIBarButtonItem item, bool animated) => RightBarButtonItem = item;
	}

	public partial class UIViewController
	{
		UINavigationItem navigationItem;
		public UINavigationItem NavigationItem => navigationItem ?? (navigationItem = new UINavigationItem { Title = Title });
	}

	public partial class UINavigationController
	{
		public UIViewController PopViewControllerAnimated(bool animated) => PopViewController(animated);
	}

	public partial class UIButton
	{
		readonly System.Collections.Generic.Dictionary<UIControlState, UIImage> images = new System.Collections.Generic.Dictionary<UIControlState, UIImage>();
		public void SetImage(UIImage image, UIControlState forState) => images[forState] = image;
		public UIImage ImageForState(UIControlState state) => images.TryGetValue(state, out var i) ? i : null;
	}

	public partial class UIBezierPath
	{
		public nfloat LineWidth { get; set; } = 1f;
	}

	public partial class UIView
	{
		/// <summary>The point given in this view's coordinates, in the coordinates of <paramref name="view"/> (null: the window).</summary>
		public CGPoint ConvertPointToView(CGPoint point, UIView view)
		{
			for (var v = this; v != null && v != view; v = v.Superview)
				point = new CGPoint(point.X + v.Frame.X, point.Y + v.Frame.Y);
			return point;
		}
	}

	public partial class UITextField
	{
		public UITextFieldCondition ShouldReturn { get; set; }
		public UITextFieldCondition ShouldBeginEditing { get; set; }
	}

	public partial class UITableView
	{
		public nfloat SectionHeaderHeight { get; set; } = 22;
		public nfloat SectionFooterHeight { get; set; } = 22;
		public bool CellLayoutMarginsFollowReadableWidth { get; set; }
		public UIView TableFooterView { get; set; }
		public bool Editing { get; set; }
		public UITableViewSource DataSource { get => Source; set => Source = value; }
		public UITableViewSource Delegate { get => Source; set => Source = value; }

		public void SetEditing(bool editing, bool animated) => Editing = editing;
		public void DeleteRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadData();

		/// <summary>The index path of the cell shown at the point (in the table's coordinates), or null.</summary>
		public NSIndexPath IndexPathForRowAtPoint(CGPoint point)
		{
			foreach (var path in cells.Keys)
				if (cells[path].Frame.Contains(point)) return path;
			return null;
		}
	}
}

namespace Foundation
{
	public partial class NSIndexPath
	{
		public static NSIndexPath FromItemSection(nint item, nint section) => FromRowSection(item, section);
	}

	/// <summary>Keeps a member from the linker: nothing to do here.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed partial class PreserveAttribute : Attribute
	{
		public bool AllMembers { get; set; }
		public bool Conditional { get; set; }
	}
}
