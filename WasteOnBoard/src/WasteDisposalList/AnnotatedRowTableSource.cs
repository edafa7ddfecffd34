using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using WasteOnBoard.Gully;

namespace WasteOnBoard.Gully
{
	public partial class MyTableRow
	{
		public float Height;
		public Func<object, UIColor> BackgroundColorHandle;
	}

	public partial class MyTableSection
	{
		/// <summary>A header row section shows a caption row, not items.</summary>
		public bool IsHeaderRow { get; set; }

		/// <summary>A row of the given height whose background colour comes from the handle, when one is given.</summary>
		public void AddRow (string name, float height, string fn, Func<object, UIColor> backgroundColorHandle = null)
		{
			Rows.Add (new MyTableRow { Name = name, Fn = fn, Height = height, BackgroundColorHandle = backgroundColorHandle });
		}
	}
}

namespace WasteOnBoard.WasteDisposalList
{
	/// <summary>Colours of the caption rows of the app's tables.</summary>
	public static class HeaderSource
	{
		public static UIColor CreateColorHandle (object item)
		{
			return ThemeProvider.Current.ComplimentColor;
		}
	}

	/// <summary>
	/// Table source whose rows take their height and background colour from the table's row layout;
	/// a header section gives one caption row, other sections one row per item.
	/// </summary>
	public class AnnotatedRowTableSource : HistoryTableSource
	{
		private readonly I18n.MyTable _table;
		private readonly Dictionary<int, List<object>> _items = new Dictionary<int, List<object>> ();

		public AnnotatedRowTableSource (I18n.MyTable table, UITableView tableView) : base (null, table, tableView)
		{
			_table = table;
		}

		public bool EnableSelection { get; set; }

		public new void Add (int section, IEnumerable<object> items)
		{
			_items [section] = new List<object> (items);
			base.Add (section, items);
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			return _table.Sections [(int)section].IsHeaderRow ? 1 : base.RowsInSection (tableview, section);
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var row = _table.Sections [(int)indexPath.Section].Rows [0];
			var cell = new UITableViewCell (UITableViewCellStyle.Default, row.Fn);
			var item = _table.Sections [(int)indexPath.Section].IsHeaderRow ? null : _items [(int)indexPath.Section] [(int)indexPath.Row];
			cell.TextLabel.Text = item?.ToString () ?? row.Name;
			cell.BackgroundColor = row.BackgroundColorHandle?.Invoke (item);
			cell.SelectionStyle = EnableSelection ? UITableViewCellSelectionStyle.Default : UITableViewCellSelectionStyle.None;
			return cell;
		}
	}
}
