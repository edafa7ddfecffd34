using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.DriverMessages;

namespace WasteOnBoard.DORBENO.Chat
{
	/// <summary>
	/// The session's driver messages, one row each, newest first (as the collection keeps them).
	/// </summary>
	public class ChatTableSource : UITableViewSource
	{
		private readonly Session m_session;

		public ChatTableSource(Session session)
		{
			m_session = session;
		}

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return m_session.DriverMessages.Count;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell(MessageItemCellView.ReusableId) as MessageItemCellView ?? new MessageItemCellView();
			cell.UpdateCell(m_session.DriverMessages[(int)indexPath.Row]);
			return cell;
		}
	}
}
