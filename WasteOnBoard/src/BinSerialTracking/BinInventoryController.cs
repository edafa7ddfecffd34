/*
 * Shows the bins on board, one row each, with the serial number as title and the bin type as
 * subtitle. No list is kept between loads: InventorySource fetches the bins from the shared
 * session's bin manager every time the table asks for its row count. ViewWillAppear reloads the
 * table, so each appearance shows the current bins.
 */
using System.Linq;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Foundation;
using UIKit;

namespace WasteOnBoard.BinSerialTracking
{
	/// <summary>
	/// The bins tab's inventory: the bins on board the truck in the current session, by serial
	/// number and bin type.
	/// </summary>
	public class BinInventoryController : UITableViewController
	{
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			TableView.Source = new InventorySource ();
		}

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			TableView.ReloadData ();
		}

		class InventorySource : UITableViewSource
		{
			const string CellId = "BinInventoryCell";
			BinItem[] m_bins = new BinItem[0];

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				var manager = AppDelegateCommon.SharedInstance?.Session?.BinManager;
				// With no app instance, session or bin manager the table is empty. GetCell reads
				// the array captured here, so the cells match the count just returned.
				m_bins = manager == null ? new BinItem[0] : manager.BinsOnBoard.ToArray ();
				return m_bins.Length;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell (CellId) ?? new UITableViewCell (UITableViewCellStyle.Subtitle, CellId);
				cell.TextLabel.Text = m_bins [(int)indexPath.Row].SerialNum;
				cell.DetailTextLabel.Text = m_bins [(int)indexPath.Row].BinTypeId;
				return cell;
			}
		}
	}
}
