using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Summary
{
	public class SummaryTableDataSource : UITableViewSource
	{
		/// <summary>
		/// Only one section, the bin count statistics, is defined.
		/// </summary>
		enum Sections
		{
			BinCountStatis = 0,
			
			SectionCount
		}
		
		Session m_session;
		
		public SummaryTableDataSource ()
		{
		}
		
		public Session Session
		{
			set {
				this.m_session = value;
			}
		}

		/// <summary>
		/// The session's statistics per bin type, none without a session.
		/// </summary>
		System.Collections.Generic.List<SessionStatisticsItem> BinStatis
		{
			get { return m_session == null || m_session.Statistics == null || m_session.Statistics.Bins == null ? new System.Collections.Generic.List<SessionStatisticsItem> () : m_session.Statistics.Bins; }
		}

		public override nint NumberOfSections (UITableView tableView)
		{
			return (nint)(int)Sections.SectionCount;
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			return section == (int)Sections.BinCountStatis ? BinStatis.Count : 0;
		}

		/// <summary>
		/// One row a bin type: its scheduled, completed, failed and pending counts and its progress.
		/// </summary>
		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell (StatisItemTableCellView.ReusableId) as StatisItemTableCellView
				?? new StatisItemTableCellView (StatisItemTableCellView.ReusableId);
			cell.UpdateCell (BinStatis[(int)indexPath.Row]);
			return cell;
		}
	}
}
