/*
 * Hosts a LogViewController's view inside the cell's content view, sized to the content frame on
 * each layout. UpdateCell hands a job log to that controller and requests a new layout, while
 * CellHeight reports the controller's measured height, which is 0 until its view loads.
 */
using System;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail.Log
{
	public class LogTableViewCell : UITableViewCell
	{
		LogViewController m_dataView;
		public static readonly NSString ReusableId = new NSString ("LogTableViewCell");
		
		public LogTableViewCell ()
			:base ()
		{
			this.InitializeView ();
		}
		
		public LogTableViewCell (NSString identKey)
			: base (UITableViewCellStyle.Default, identKey)
		{
			this.InitializeView ();
			// Only cells made with a reuse identifier get gray selection.
			SelectionStyle = UITableViewCellSelectionStyle.Gray;
		}
		
		private void InitializeView()
		{
			m_dataView = new LogViewController ();
			this.ContentView.AddSubview (m_dataView.View);
		}
		
		#region info of the cell
		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			CGRect contentFrame = this.ContentView.Frame;
			// The hosted log view always takes the content frame of the cell.
			this.m_dataView.View.Frame = contentFrame;
		}
		
		public nfloat CellHeight {
			get{ 
				return this.m_dataView.ContentHeightForTableViewCell;
			}
		}
		#endregion
		
		public void UpdateCell(JobLog log)
		{
			// Setting Log refreshes the labels at once and raises the controller's
			// CardItemUpdated, even when no label text changes.
			this.m_dataView.Log = log;
			this.SetNeedsLayout ();
		}
	}
}
