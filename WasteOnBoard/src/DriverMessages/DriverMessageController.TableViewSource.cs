/*
 * Feeds the driver message table from a session. Setting Session stores it and reloads the table
 * if it already exists. Each row is filled from the message at the same index.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.DriverMessages;

namespace WasteOnBoard.DriverMessages
{
	partial class DriverMessageController
	{
		/// <summary>
		/// One row per driver message of the session, oldest first.
		/// </summary>
		private partial class TableViewSource
		{
			private Session m_session;

			public Session Session
			{
				set
				{
					m_session = value;
					if (m_controller.messageTableView != null)
						m_controller.messageTableView.ReloadData();
				}
			}

			public override nint RowsInSection(UITableView tableview, nint section)
			{
				// A null session gives no rows, so the table asks for no cells while m_session is
				// null.
				return m_session == null ? 0 : m_session.DriverMessages.Count;
			}

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell(MessageItemCellView.ReusableId.ToString()) as MessageItemCellView ?? new MessageItemCellView();
				cell.UpdateCell(m_session.DriverMessages[(int)indexPath.Row]);
				return cell;
			}
		}
	}
}
