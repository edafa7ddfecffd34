/*
 * Shows caption and value pairs in a table, one row each, with the caption on the left and the
 * value as the Value1 style's detail text. Cells are reused under one fixed identifier.
 */
using System;
using System.Collections.Generic;

using Foundation;
using UIKit;

namespace WasteOnBoard.JobDetail
{
	/// <summary>
	/// The rows of the job's general info table: one (caption, value) pair a row.
	/// </summary>
	public class JobInfoTableDataSource : UITableViewSource
	{
		private const string CellId = "JobInfoLine";
		private readonly List<(string Caption, string Value)> m_lines;

		/// <summary>
		/// The list itself is kept, not a copy, so later changes show on the next reload. The
		/// unnamed tuples take the names Caption and Value by position.
		/// </summary>
		public JobInfoTableDataSource(List<(string, string)> lines)
		{
			m_lines = lines;
		}

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return m_lines.Count;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell(CellId) ?? new UITableViewCell(UITableViewCellStyle.Value1, CellId);
			var line = m_lines[(int)indexPath.Row];
			cell.TextLabel.Text = line.Caption;
			cell.DetailTextLabel.Text = line.Value;
			return cell;
		}
	}
}
