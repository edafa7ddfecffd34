/*
 * Wraps a UITableView whose private DataSource reads the Sections list of this view and places
 * each Row's view in a new cell. Callers change Sections and then call Reload or ReloadSection to
 * refresh the table. Taps on selectable rows go through TriggerRowSelection, which follows
 * SelectionMode, keeps SelectedRows and each Row's Selected flag in step, and raises
 * SelectedRowsChanged. Selected rows show a checkmark when their cell is next built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyTableView
{
	public class MyTableView : UIView
	{
		public enum SelectionModes
		{
			None,
			Single,
			Multiple
		}

		private readonly UITableView m_tableView;
		private readonly List < Section > m_sections;
		private List < Row > m_selectedRows;
		/// <summary>
		/// Zero or less means Reload takes the row height from the rows' views.
		/// </summary>
		private int m_defaultRowHeight;

		private sealed class DataSource : UITableViewSource
		{
			private readonly MyTableView m_tableView;

			public DataSource(MyTableView tableView)
			{
				m_tableView = tableView;
			}

			public override nint NumberOfSections(UITableView tableView)
			{
				return m_tableView.Sections.Count;
			}

			public override nint RowsInSection(UITableView tableview, nint section)
			{
				return m_tableView.Sections[(int)section].Rows.Count;
			}

			public override string TitleForHeader(UITableView tableView, nint section)
			{
				return m_tableView.Sections[(int)section].Header;
			}

			public override string TitleForFooter(UITableView tableView, nint section)
			{
				return m_tableView.Sections[(int)section].Footer;
			}

			/// <summary>
			/// A cell holding the row's view, checked when the row is selected.
			/// </summary>
			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var section = m_tableView.Sections[(int)indexPath.Section];
				var row = section.Rows[(int)indexPath.Row];
				// Row.Section is set here, so a row knows its section only after its cell has been
				// built.
				row.Section = section;

				// A new cell every time, with no reuse.
				var cell = new UITableViewCell(UITableViewCellStyle.Default, null);
				cell.ContentView.AddSubview(row.View);
				cell.UserInteractionEnabled = row.Enabled;
				cell.Accessory = row.Selected ? UITableViewCellAccessory.Checkmark : UITableViewCellAccessory.None;
				return cell;
			}

			/// <summary>
			/// The highlight is cleared at once. Only rows with Selectable set reach
			/// TriggerRowSelection, and a new Row does not have it set.
			/// </summary>
			public override void RowSelected(UITableView tableView, Foundation.NSIndexPath indexPath)
			{
				tableView.DeselectRow(indexPath, true);

				var row = m_tableView.Sections[(int)indexPath.Section].Rows[(int)indexPath.Row];
				if (row != null && row.Selectable)
				{
					m_tableView.TriggerRowSelection(row);
				}
			}
		}

		public MyTableView()
		{
            m_tableView = new UITableView();
			m_sections = new List < Section>();
			m_selectedRows = new List < Row >();

			m_tableView.Source = new DataSource(this);
			m_tableView.BackgroundColor = UIColor.Clear;

			Add(m_tableView);
		}

		public MyTableView(CGRect frame) : base(frame)
		{
			m_tableView = new UITableView();
			m_sections = new List < Section>();
			m_selectedRows = new List < Row >();

			m_tableView.Source = new DataSource(this);
			m_tableView.BackgroundColor = UIColor.Clear;

			Add(m_tableView);
		}

		/// <summary>
		/// With no sections, Reload falls back to ReloadData.
		/// </summary>
		public void Clear()
		{
			m_sections.Clear();
			Reload();
		} 

		public List < Section > Sections
		{
			get
			{
				return m_sections;
			}
		}

		public SelectionModes SelectionMode { get; set; }

		public List < Row > SelectedRows
		{
			get
			{
				return m_selectedRows;
			}
		}

		public event EventHandler SelectedRowsChanged;

		void OnSelectedRowsChanged()
		{
			if (SelectedRowsChanged != null)
				SelectedRowsChanged(this, new EventArgs());
		}

		/// <summary>
		/// Always single-selects, whatever SelectionMode is. The table is not reloaded, so
		/// checkmarks change only when cells are rebuilt.
		/// </summary>
		public void SelectRow(Row row)
		{
			SelectSingleRow(row);
		}

		public void EnsureVisible(Row row)
		{
			// The row's section is the one of this table that holds it.
			var section = m_sections.Find(s => s != null && s.Rows.Contains(row));
			// Scrolls without animation and leaves the row at the bottom.
			m_tableView.ScrollToRow(NSIndexPath.FromRowSection(section.Rows.IndexOf(row), m_sections.IndexOf(section)), UITableViewScrollPosition.Bottom, false);
		}

		public int DefaultRowHeight
		{
			set
			{
				m_defaultRowHeight = value;
			}
		}

		/// <summary>
		/// Each non-null section is reloaded with automatic animation.
		/// </summary>
		public void Reload()
		{
			var index = 0;

			foreach(Section section in m_sections)
			{
				if (section != null){
					// Without a default height, each section with rows sets the height from the first
					// row's view. The last such section's value wins.
					m_tableView.RowHeight = m_defaultRowHeight > 0? m_defaultRowHeight : section.Rows.Count > 0? section.Rows[0].View.Frame.Size.Height : m_tableView.RowHeight;
					m_tableView.ReloadSections(NSIndexSet.FromIndex(index++), UITableViewRowAnimation.Automatic);
				}
			}

			if (m_sections.Count == 0)			
				m_tableView.ReloadData();			
		}	

		/// <summary>
		/// A section not in the list is ignored.
		/// </summary>
		public void ReloadSection(Section section)
		{
			var index = m_sections.IndexOf(section);
            if(index >=0){
                m_tableView.ReloadSections(NSIndexSet.FromIndex(index), UITableViewRowAnimation.Automatic);
            }
		}

		private void TriggerRowSelection(Row row)
		{
			switch(SelectionMode)
			{
				case SelectionModes.Single:
					SelectSingleRow(row);
					break;

				// Multiple toggles the tapped row, so tapping A, then B, then A leaves only B
				// selected. None does nothing and raises no event.
				case SelectionModes.Multiple:
					if (row.Selected)
					{
						row.Selected = false;
						m_selectedRows.Remove(row);
					}
					else
					{
						row.Selected = true;
						m_selectedRows.Add(row);
					}
					OnSelectedRowsChanged();
					break;

				case SelectionModes.None:
				default:
					break;
			}
		}

		private void SelectSingleRow(Row rowToSelect)
		{
			// Rows picked before are deselected and removed, so the list holds only this row.
			foreach (var selectedRow in m_selectedRows)
				selectedRow.Selected = false;
			m_selectedRows.Clear();
			rowToSelect.Selected = true;
			m_selectedRows.Add(rowToSelect);
			// The event fires even when the same row is picked again.
			OnSelectedRowsChanged();
		}
	}
}
