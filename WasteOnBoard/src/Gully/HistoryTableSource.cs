/*
 * Describes a table layout as named sections of rows, each row naming an item property and the
 * cell label it goes in, and fills a UITableView from that layout. Build the MyTable and its
 * sections first, then hand items to HistoryTableSource.Add by section index, then call Load. Each
 * cell's texts are read from the item by property name through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.I18n
{
	/// <summary>
	/// A named table layout: its sections say which item field shows in which label of a row.
	/// </summary>
	public class MyTable
	{
		public MyTable (string name)
		{
			Name = name;
			Sections = new List<WasteOnBoard.Gully.MyTableSection> ();
		}

		public string Name { get; private set; }

		public List<WasteOnBoard.Gully.MyTableSection> Sections { get; private set; }

		public void AddSection (WasteOnBoard.Gully.MyTableSection section)
		{
			Sections.Add (section);
		}
	}
}

namespace WasteOnBoard.Gully
{
	public enum MyTableViewType
	{
		Label
	}

	public enum Alignment
	{
		Left,
		Right
	}

	/// <summary>
	/// One field of a row: the item property Name shows in the cell label fn ("title" or "subtitle").
	/// </summary>
	public partial class MyTableRow
	{
		public string Name;
		public string Fn;
		public int Font;
		public Alignment Align;
		public MyTableViewType ViewType;
	}

	public partial class MyTableSection
	{
		public MyTableSection (I18n.MyTable table)
		{
			Table = table;
			Rows = new List<MyTableRow> ();
		}

		public I18n.MyTable Table { get; private set; }

		public List<MyTableRow> Rows { get; private set; }

		public void AddRow (string name, string fn, int font, Alignment align = Alignment.Left, MyTableViewType viewType = MyTableViewType.Label)
		{
			Rows.Add (new MyTableRow { Name = name, Fn = fn, Font = font, Align = align, ViewType = viewType });
		}
	}

	/// <summary>
	/// Read-only table source: each item added to a section gives one cell, laid out by the table's section.
	/// </summary>
	public class HistoryTableSource : UITableViewSource
	{
		private readonly I18n.MyTable m_table;
		private readonly UITableView m_tableView;
		/// <summary>
		/// Items by section index; a section that was never given items shows no rows.
		/// </summary>
		private readonly Dictionary<int, List<object>> m_items = new Dictionary<int, List<object>> ();

		public HistoryTableSource (Job job, I18n.MyTable table, UITableView tableView)
		{
			Job = job;
			m_table = table;
			m_tableView = tableView;
		}

		public Job Job { get; private set; }

		public void Add (int section, IEnumerable<object> items)
		{
			// ToList takes a snapshot of the items at this call. A second Add for the same section
			// replaces its list rather than adding to it.
			m_items [section] = items.ToList ();
		}

		public void Load ()
		{
			// Setting the source before ReloadData lets the table ask this source for its counts
			// and cells.
			m_tableView.Source = this;
			m_tableView.ReloadData ();
		}

		public override nint NumberOfSections (UITableView tableView)
		{
			// The section count comes from the layout, not from the items, so every section of the
			// layout is shown, even an empty one.
			return m_table.Sections.Count;
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			List<object> items;
			return m_items.TryGetValue ((int)section, out items) ? items.Count : 0;
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var item = m_items [(int)indexPath.Section] [(int)indexPath.Row];
			// A new cell is made each time; the Value1 style gives both a title and a detail
			// label.
			var cell = new UITableViewCell (UITableViewCellStyle.Value1, null);
			foreach (var row in m_table.Sections [(int)indexPath.Section].Rows) {
				// Any Fn other than "subtitle" writes the title. When two rows name the same
				// label, the later row's text, font and alignment win.
				var label = row.Fn == "subtitle" ? cell.DetailTextLabel : cell.TextLabel;
				var property = item.GetType ().GetProperty (row.Name);
				// A property the item lacks, or a null value, leaves the label empty.
				label.Text = property == null ? null : property.GetValue (item, null)?.ToString ();
				label.Font = UIFont.SystemFontOfSize (row.Font);
				label.TextAlignment = row.Align == Alignment.Right ? UITextAlignment.Right : UITextAlignment.Left;
			}
			return cell;
		}
	}
}
