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

		public List<CheckItemGroup> CheckItemGroups {
			set {
				m_checkItemGroups = value;
			}
		}

		public override void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
		{
		}
	}
}
