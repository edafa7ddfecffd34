// Stand-in for Xamarin.iOS: UIKit table and collection views, their cells, sources and controllers. Table views ask their Source
// for sections, rows and cells on ReloadData and report taps to it; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UITableView : UIScrollView
	{
		readonly Dictionary<NSIndexPath, UITableViewCell> cells = new Dictionary<NSIndexPath, UITableViewCell>();
		readonly List<UITableViewCell> reusable = new List<UITableViewCell>();

		public UITableView() { }
		public UITableView(CGRect frame) : base(frame) { }
		public UITableView(CGRect frame, UITableViewStyle style) : base(frame) { Style = style; }

		public UITableViewStyle Style { get; }
		public virtual UITableViewSource Source { get; set; }
		public virtual nfloat RowHeight { get; set; } = 44;
		public virtual UIColor SeparatorColor { get; set; }
		public virtual UIView BackgroundView { get; set; }
		public NSIndexPath IndexPathForSelectedRow { get; private set; }

		public nint NumberOfSections() => Source?.NumberOfSections(this) ?? 0;
		public nint NumberOfRowsInSection(nint section) => Source?.RowsInSection(this, section) ?? 0;

		/// <summary>The cell shown at the index path (after ReloadData), or null.</summary>
		public UITableViewCell CellAt(NSIndexPath indexPath) => cells.TryGetValue(indexPath, out var c) ? c : null;
		public UITableViewCell[] VisibleCells => cells.OrderBy(kv => (long)kv.Key.Section).ThenBy(kv => (long)kv.Key.Row).Select(kv => kv.Value).ToArray();

		/// <summary>Asks the source for every section, row and cell; the cells shown before become reusable.</summary>
		public virtual void ReloadData()
		{
			// Every row of every section gets its cell at once, however long the table is, so a
			// source's GetCell runs for all rows. UIKit asks only for the rows on screen and asks
			// for more as the table scrolls.
			foreach (var c in cells.Values) { c.RemoveFromSuperview(); if (c.ReuseIdentifier != null) reusable.Add(c); }
			cells.Clear();
			if (Source == null) return;
			for (nint s = 0; s < Source.NumberOfSections(this); s++)
				for (nint r = 0; r < Source.RowsInSection(this, s); r++) {
					var path = NSIndexPath.FromRowSection(r, s);
					var cell = Source.GetCell(this, path);
					cells[path] = cell;
					AddSubview(cell);
				}
			PlaceCells();
		}

		/// <summary>The cells placed where IndexPathForRowAtPoint finds them: each section its header, its rows of RowHeight, its footer.</summary>
		void PlaceCells()
		{
			nfloat y = 0;
			for (nint s = 0; s < NumberOfSections(); s++) {
				y += SectionHeaderHeight;
				for (nint r = 0; r < NumberOfRowsInSection(s); r++, y += RowHeight)
					if (cells.TryGetValue(NSIndexPath.FromRowSection(r, s), out var cell)) cell.Frame = new CGRect(cell.Frame.X, y, cell.Frame.Width, cell.Frame.Height);
				y += SectionFooterHeight;
			}
		}

		/// <summary>
		/// Reloads the whole table rather than only the given sections, and ignores the animation.
		/// </summary>
		public void ReloadSections(NSIndexSet sections, UITableViewRowAnimation withRowAnimation) => ReloadData();

		public UITableViewCell DequeueReusableCell(string identifier)
		{
			var cell = reusable.FirstOrDefault(c => c.ReuseIdentifier == identifier);
			reusable.Remove(cell);
			return cell;
		}

		public void SelectRow(NSIndexPath indexPath, bool animated, UITableViewScrollPosition scrollPosition)
		{
			if (IndexPathForSelectedRow != null && CellAt(IndexPathForSelectedRow) is UITableViewCell old) old.Selected = false;
			IndexPathForSelectedRow = indexPath;
			if (indexPath != null && CellAt(indexPath) is UITableViewCell cell) cell.Selected = true;
		}

		public void DeselectRow(NSIndexPath indexPath, bool animated)
		{
			if (CellAt(indexPath) is UITableViewCell cell) cell.Selected = false;
			if (Equals(IndexPathForSelectedRow, indexPath)) IndexPathForSelectedRow = null;
		}

		/// <summary>Selects the row and tells the source, as a tap on it would.</summary>
		public void SendRowSelected(NSIndexPath indexPath)
		{
			SelectRow(indexPath, false, UITableViewScrollPosition.None);
			Source?.RowSelected(this, indexPath);
		}

		public void ScrollToRow(NSIndexPath indexPath, UITableViewScrollPosition atScrollPosition, bool animated)
		{
			// The scroll position is ignored: the table scrolls only as far as makes the cell's
			// frame visible, and a row without a cell gives no scroll. UIKit puts the row at the
			// top, middle or bottom as asked.
			if (CellAt(indexPath) is UITableViewCell cell) ScrollRectToVisible(cell.Frame, animated);
		}
	}

	public partial class UITableView
	{
		public bool CellLayoutMarginsFollowReadableWidth { get; set; }
	}

	public partial class UITableView
	{
		public bool Editing { get; set; }

		public void SetEditing(bool editing, bool animated) => Editing = editing;
		/// <summary>
		/// Reloads everything from the source without comparing row counts. UIKit raises an
		/// exception when the source's new count does not match the deletion.
		/// </summary>
		public void DeleteRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadData();
	}

	public partial class UITableView
	{
		public UITableViewSource DataSource { get => Source; set => Source = value; }
		public UITableViewSource Delegate { get => Source; set => Source = value; }
	}

	public partial class UITableView
	{
		public virtual nfloat SectionHeaderHeight { get; set; } = 22;
		public virtual nfloat SectionFooterHeight { get; set; } = 22;

		/// <summary>The row at the point, with each section laid out as its header, its rows of RowHeight and its footer; null outside the rows.</summary>
		public NSIndexPath IndexPathForRowAtPoint(CGPoint point)
		{
			nfloat y = 0;
			for (nint s = 0; s < NumberOfSections(); s++) {
				y += SectionHeaderHeight;
				for (nint r = 0; r < NumberOfRowsInSection(s); r++, y += RowHeight)
					if (point.Y >= y && point.Y < y + RowHeight)
						return NSIndexPath.FromRowSection(r, s);
				y += SectionFooterHeight;
			}
			return null;
		}
	}

	public partial class UITableView
	{
		public bool AllowsSelection { get; set; } = true;
	}

	public partial class UITableView
	{
		public NSObject WeakDataSource { get => Source; set => Source = value as UITableViewSource; }
	}

	public partial class UITableView
	{
		/// <summary>Asks the source again for the cells at these index paths (rows it does not have are skipped).</summary>
		public void ReloadRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation)
		{
			if (Source == null) return;
			foreach (var path in atIndexPaths) {
				if (path.Section >= Source.NumberOfSections(this) || path.Row >= Source.RowsInSection(this, path.Section)) continue;
				if (cells.TryGetValue(path, out var old)) { old.RemoveFromSuperview(); if (old.ReuseIdentifier != null) reusable.Add(old); }
				var cell = Source.GetCell(this, path);
				cells[path] = cell;
				AddSubview(cell);
			}
			PlaceCells();
		}
	}

	public partial class UITableView
	{
		public virtual UIView TableHeaderView { get; set; }
		public virtual UIView TableFooterView { get; set; }
	}

	public partial class UITableViewCell : UIView
	{
		UILabel detailTextLabel;

		public UITableViewCell() : this(UITableViewCellStyle.Default, null) { }
		public UITableViewCell(IntPtr handle) : this() { }
		public UITableViewCell(UITableViewCellStyle style, string reuseIdentifier)
		{
			Style = style;
			ReuseIdentifier = reuseIdentifier;
			// The content view keeps this fixed 320 by 44 frame whatever the cell's own frame is,
			// whereas UIKit sizes it to the cell.
			ContentView = new UIView(new CGRect(0, 0, 320, 44));
			AddSubview(ContentView);
			ContentView.AddSubview(TextLabel);
			if (style != UITableViewCellStyle.Default) ContentView.AddSubview(detailTextLabel = new UILabel());
		}

		public UITableViewCellStyle Style { get; }
		public string ReuseIdentifier { get; }
		public UIView ContentView { get; }
		public UILabel TextLabel { get; } = new UILabel();
		/// <summary>Null for the Default style.</summary>
		public UILabel DetailTextLabel => detailTextLabel;
		public virtual bool Selected { get; set; }
		public virtual UITableViewCellSelectionStyle SelectionStyle { get; set; } = UITableViewCellSelectionStyle.Blue;
		public virtual UITableViewCellAccessory Accessory { get; set; }
		[Export("indentationLevel")] public virtual nint IndentationLevel { get; set; }
	}

	public partial class UITableViewCell
	{
		public UITableViewCell(NSCoder coder) : this() { }
	}

	public partial class UITableViewCell
	{
		public virtual UIView BackgroundView { get; set; }
	}

	public partial class UITableViewCell
	{
		public virtual UIView AccessoryView { get; set; }
	}

	public partial class UITableViewCell
	{
		public UIEdgeInsets SeparatorInset { get; set; }
	}

	public enum UITableViewCellAccessory { None, DisclosureIndicator, DetailDisclosureButton, Checkmark, DetailButton }

	public enum UITableViewCellEditingStyle { None, Delete, Insert }

	public enum UITableViewCellSelectionStyle { None, Blue, Gray, Default }

	public enum UITableViewCellStyle { Default, Value1, Value2, Subtitle }

	public partial class UITableViewController : UIViewController
	{
		public UITableViewController() { }
		public UITableViewController(UITableViewStyle withStyle) { Style = withStyle; }
		public UITableViewStyle Style { get; }
		public UITableView TableView { get => View as UITableView; set => View = value; }
		public override void LoadView() => View = new UITableView(UIScreen.MainScreen.Bounds, Style);
	}

	public enum UITableViewRowAnimation { Fade, Right, Left, Top, Bottom, None, Middle, Automatic = 100 }

	public enum UITableViewScrollPosition { None, Top, Middle, Bottom }

	/// <summary>A table's data source and delegate. Rows and cells must be given by the subclass.</summary>
	public partial class UITableViewSource : NSObject
	{
		public virtual nint NumberOfSections(UITableView tableView) => 1;
		public virtual nint RowsInSection(UITableView tableview, nint section) => throw new InvalidOperationException(GetType().Name + " gives no rows");
		public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => throw new InvalidOperationException(GetType().Name + " gives no cells");
		public virtual string TitleForHeader(UITableView tableView, nint section) => null;
		public virtual string TitleForFooter(UITableView tableView, nint section) => null;
		public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath) { }
	}

	public partial class UITableViewSource
	{
		public virtual void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
		public virtual void MoveRow(UITableView tableView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath) { }
	}

	public partial class UITableViewSource
	{
		public virtual UIView GetViewForHeader(UITableView tableView, nint section) => null;
		public virtual nfloat GetHeightForHeader(UITableView tableView, nint section) => -1;
	}

	public partial class UITableViewSource
	{
		public virtual void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		public virtual void AccessoryButtonTapped(UITableView tableView, NSIndexPath rowIndexPath) { }
	}

	public enum UITableViewStyle { Plain, Grouped }

	/// <summary>Cells in sections, answered by its source; a dequeued cell comes from the registered nib or class.</summary>
	public partial class UICollectionView : UIScrollView
	{
		readonly Dictionary<string, UINib> nibs = new Dictionary<string, UINib>();

		public UICollectionView() { }
		public UICollectionView(CGRect frame) : base(frame) { }

		public UICollectionViewSource Source { get; set; }

		public void RegisterNibForCell(UINib nib, NSString reuseIdentifier) => nibs[reuseIdentifier.ToString()] = nib;

		public NSObject DequeueReusableCell(NSString reuseIdentifier, NSIndexPath indexPath)
		{
			var id = reuseIdentifier.ToString();
			UICollectionViewCell cell = null;
			// A fresh cell is loaded from the nib on every call, and an identifier that was never
			// registered gets a plain cell. UIKit reuses cells and raises an exception for an
			// unregistered identifier.
			if (nibs.TryGetValue(id, out var nib)) {
				var objects = NSBundle.MainBundle.LoadNib(nib.Name, null, null);
				for (nuint i = 0; i < objects.Count && cell == null; i++)
					cell = objects.GetItem<NSObject>(i) as UICollectionViewCell;
			}
			cell = cell ?? new UICollectionViewCell();
			cell.ReuseIdentifier = id;
			return cell;
		}

		/// <summary>
		/// Asks the source nothing, so no collection view cells are ever made here. UIKit would
		/// call the source for sections, items and cells.
		/// </summary>
		public void ReloadData() { }
	}

	public partial class UICollectionView : UIScrollView
	{
		public UICollectionView(IntPtr handle) { }
	}

	public partial class UICollectionView
	{
		public virtual bool AllowsMultipleSelection { get; set; }
	}

	public partial class UICollectionViewCell : UIView
	{
		public UICollectionViewCell() { }
		public UICollectionViewCell(IntPtr handle) { }
		public UICollectionViewCell(CGRect frame) : base(frame) { }
		public string ReuseIdentifier { get; internal set; }
		/// <summary>
		/// The cell is its own content view here, whereas UIKit's cell holds a separate content
		/// view.
		/// </summary>
		public UIView ContentView => this;
	}

	public partial class UICollectionViewCell : UIView
	{
	}

	public partial class UICollectionViewSource : NSObject
	{
		public virtual nint NumberOfSections(UICollectionView collectionView) => 1;
		public virtual nint GetItemsCount(UICollectionView collectionView, nint section) => 0;
		public virtual UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath) => null;
		public virtual void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath) { }
	}

	public partial class UICollectionViewSource : NSObject
	{
		public UICollectionViewSource() { }
	}
}
