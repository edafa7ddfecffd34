/*
 * Table cell that hosts a NoteViewController's view in its content view, sizes it on layout and
 * hands it the log to show.
 */
using System;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail.Note
{
	public class NoteTableViewCell : UITableViewCell
	{
		NoteViewController m_dataView;
		public static readonly NSString ReusableId = new NSString ("NoteTableViewCell");
		
		public NoteTableViewCell ()
			:base ()
		{
			this.InitializeView ();
		}
		
		public NoteTableViewCell (NSString identKey)
			: base (UITableViewCellStyle.Default, identKey)
		{
			this.InitializeView ();
			// Gray selection is set only by this constructor.
			SelectionStyle = UITableViewCellSelectionStyle.Gray;
		}
		
		private void InitializeView()
		{
			m_dataView = new NoteViewController ();
			this.ContentView.AddSubview (m_dataView.View);
		}
		
		#region info of the cell
		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			CGRect contentFrame = this.ContentView.Frame;
			this.m_dataView.View.Frame = contentFrame;
		}
		
		/// <summary>
		/// Runs the note view's UpdateView and layout to measure it.
		/// </summary>
		public nfloat CellHeight {
			get{ 
				return this.m_dataView.ContentHeightForTableViewCell;
			}
		}
		#endregion
		
		public void UpdateCell(JobLog noteLog)
		{
			// Stores the log and redraws, then asks for a layout.
			this.m_dataView.NoteLog = noteLog;
			this.SetNeedsLayout ();
		}
	}
}
