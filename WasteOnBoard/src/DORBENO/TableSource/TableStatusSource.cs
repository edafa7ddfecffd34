using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Login;

namespace WasteOnBoard.DORBENO.TableSource
{
	/// <summary>
	/// Table source for the login screen's status list: one row per status message, newest last.
	/// </summary>
	public class TableStatusSource : UITableViewSource
	{
		private const string CellIdentifier = "StatusCell";
		private readonly List<KeyValuePair<string, StatusType>> _messages = new List<KeyValuePair<string, StatusType>>();

		public void AddMessage(string text, StatusType type)
		{
			_messages.Add(new KeyValuePair<string, StatusType>(text, type));
		}

		public void ClearMessages()
		{
			_messages.Clear();
		}

		/// <summary>
		/// Removes the last row holding this text, if any.
		/// </summary>
		public void RemoveLastStatus(string text)
		{
			var index = _messages.FindLastIndex(m => m.Key == text);
			if (index >= 0)
				_messages.RemoveAt(index);
		}

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return _messages.Count;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell(CellIdentifier) ?? new UITableViewCell(UITableViewCellStyle.Default, CellIdentifier);
			cell.TextLabel.Text = _messages[(int)indexPath.Row].Key;
			return cell;
		}
	}
}
