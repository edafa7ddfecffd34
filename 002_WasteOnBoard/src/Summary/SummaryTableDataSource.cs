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
	}
}
