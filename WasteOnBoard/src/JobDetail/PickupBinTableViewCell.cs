/*
 * Table cell that hosts a PickupBinViewController's view in its content view. It fits that view to
 * the cell on layout and passes the session on.
 */
using System;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail
{
	public class PickupBinTableViewCell : UITableViewCell
	{
		PickupBinViewController m_dataView;
		public static readonly NSString ReusableId = new NSString ("PickupBinTableViewCell");
		
		public PickupBinTableViewCell ()
			:base ()
		{
			this.InitializeView ();
		}
		
		public PickupBinTableViewCell (NSString identKey)
			: base (UITableViewCellStyle.Default, identKey)
		{
			this.InitializeView ();
		}
		
		private void InitializeView()
		{
			m_dataView = new PickupBinViewController ();
			this.ContentView.AddSubview (m_dataView.View);
		}
		
		/// <summary>
		/// Gives the owner the hosted controller, for its events and flags.
		/// </summary>
		public PickupBinViewController DataView
		{
			get
			{
				return this.m_dataView;
			}
		}
		
		#region info of the cell
		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			CGRect contentFrame = this.ContentView.Frame;
			this.m_dataView.View.Frame = contentFrame;
		}
		
		public nfloat CellHeight {
			get{ 
				return this.m_dataView.ContentHeightForTableViewCell;
			}
		}
		
		#endregion
		
		public void UpdateCell(Session session, Job job)
		{
			// The bin view takes the job from the session's SelectedJob.
			this.m_dataView.Update(session, job);
			this.SetNeedsLayout ();
		}
	}
}
