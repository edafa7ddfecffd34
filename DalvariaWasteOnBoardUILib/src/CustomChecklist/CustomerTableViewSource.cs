using System;
using System.Collections.Generic;
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Checklist;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	/// <summary>
	/// Table source that only stores the checklist groups; WillDisplay leaves each cell as it is.
	/// </summary>
	public class CustomerTableViewSource : UITableViewSource
	{
		private List<CheckItemGroup> m_checkItemGroups;

		public CustomerTableViewSource () : base ()
		{
		}

		public CustomerTableViewSource (UIViewController controller, bool customView) : this ()
		{
			Controller = controller;
			CustomView = customView;
		}

		public UIViewController Controller { get; private set; }

		public bool CustomView { get; private set; }

		/// <summary>
		/// Called with the item whose check status changed.
		/// </summary>
		public Action<CheckItem> CheckStatusChanged { get; set; }

		/// <summary>
		/// Gives the value shown for a checklist step.
		/// </summary>
		public Func<CheckItem, string> GetStepValue { get; set; }

		public List<CheckItemGroup> CheckItemGroups {
			set {
				m_checkItemGroups = value;
				foreach (var group in value ?? new List<CheckItemGroup> ())
					foreach (var item in group.Items)
						item.CheckStatusChanged += (s, e) => CheckStatusChanged?.Invoke ((CheckItem)s);
			}
		}

		/// <summary>
		/// A section a group; no groups, no sections.
		/// </summary>
		public override nint NumberOfSections (UITableView tableView)
		{
			return m_checkItemGroups == null ? 0 : m_checkItemGroups.Count;
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			return m_checkItemGroups [(int)section].Items.Count;
		}

		/// <summary>
		/// An item a row: its number, its text and its check box.
		/// </summary>
		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell (SimpleCheckItemCell.ReusableId) as SimpleCheckItemCell ?? new SimpleCheckItemCell ();
			cell.UpdateCell ((int)indexPath.Row + 1, m_checkItemGroups [(int)indexPath.Section].Items [(int)indexPath.Row], true);
			return cell;
		}

		public override void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
		{
		}
	}
}
