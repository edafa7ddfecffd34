/*
 * Table source for the configuration screen: three fixed items (waste types, container types,
 * weighing protocols), each with a title, a detail summary made by GetCodeListDescription and the
 * list itself as Data. All rows sit in section 0; the second section is reported but has no rows.
 * Selecting a row sets SelectedItem and raises SelectedItemChanged, which
 * ConfigEditorViewController handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.ConfigEditor
{
	public class ConfigItemsTableViewSource : UITableViewSource
	{
		static readonly string ReusableCellID = "ReusableCellID";
		/// <summary>
		/// SectionCount counts the entries before it (2) and is returned by NumberOfSections.
		/// </summary>
		enum Sections
		{
			Basic = 0,
			Misc = 1,
			
			SectionCount
		} 
		
		List<ConfigItem> m_configItems;
		/// <summary>
		/// Preset to the first item in the constructor by setting the field directly, so no event
		/// is raised then.
		/// </summary>
		ConfigItem m_selectedItem;
		
		public ConfigItemsTableViewSource (Session session)
		{
			m_configItems = new List<ConfigItem>();

			ConfigItem item;
            item = new ConfigItem ()
            {
                Title = "Waste Types",
                Detail = Util.MyHelper.GetCodeListDescription (session.WasteTypes),
                Data = session.WasteTypes
			};
			m_configItems.Add (item);
            item = new ConfigItem ()
            {
                Title = "Waste Container Types",
                Detail = Util.MyHelper.GetCodeListDescription (session.BinTypes),
                Data = session.BinTypes
			};
			m_configItems.Add (item);
            item = new ConfigItem ()
            {
                Title = "Weighing Protocols",
                Detail = Util.MyHelper.GetCodeListDescription (session.MaterialCodes),
                Data = session.MaterialCodes
			};
			m_configItems.Add (item);

			if (m_configItems.Count > 0)
			{
				m_selectedItem = m_configItems[0];
			}
		}
		
		/// <summary>
		/// Indexes 0, 1 and 2 rely on the order the constructor adds the items. Only Detail is
		/// refreshed; Title and Data stay as built.
		/// </summary>
		public Session Session
		{
			set {
				ConfigItem item = m_configItems[0];
				item.Detail = Util.MyHelper.GetCodeListDescription (value.WasteTypes);
				item = m_configItems[1];
				item.Detail = Util.MyHelper.GetCodeListDescription (value.BinTypes);
				item = m_configItems[2];
				item.Detail = Util.MyHelper.GetCodeListDescription (value.MaterialCodes);
			}
		}
		
		#region Row selection
		
		/// <summary>
		/// A row outside section 0, or outside the item range, selects null and still raises the
		/// event.
		/// </summary>
		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			if (indexPath.Section == (int)Sections.Basic &&
					indexPath.Row >= 0 && indexPath.Row < m_configItems.Count)
			{
				SelectedItem = m_configItems[(int)indexPath.Row];
			} else {
				SelectedItem = null;
			}
		}
				

		public ConfigItem SelectedItem
		{
			get {
				return m_selectedItem;
			}
			private set{
				m_selectedItem = value;
				if (this.SelectedItemChanged != null)
					this.SelectedItemChanged (this, EventArgs.Empty);
			}
		}
		
		public event EventHandler SelectedItemChanged;
		
		#endregion

		public override nint NumberOfSections (UITableView tableView)
		{
			return (int)Sections.SectionCount;
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			// The Misc section gets zero rows, so it shows empty.
			return section == (int)Sections.Basic ? m_configItems.Count : 0;
		}

		/// <summary>
		/// A config item's row: its title, and the codes of its list as the detail.
		/// </summary>
		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell (ReusableCellID) ?? new UITableViewCell (UITableViewCellStyle.Subtitle, ReusableCellID);
			// Only Row is used because all items live in section 0.
			var item = m_configItems[(int)indexPath.Row];
			cell.TextLabel.Text = item.Title;
			cell.DetailTextLabel.Text = item.Detail;
			cell.Accessory = UITableViewCellAccessory.DisclosureIndicator;
			return cell;
		}
	}
	
	/// <summary>
	/// Data is untyped; ConfigEditorViewController casts it with as to List&lt;Code&gt;, so a value
	/// of another type arrives as null.
	/// </summary>
	public class ConfigItem
	{
		public string Title;
		public string Detail;
		public object Data;
	}
}
