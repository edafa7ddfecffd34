/*
 * Table cell that hosts a TrackViewController's view in its content view. The controller fills the
 * labels, and the cell sizes the view and passes the data on.
 */
using System;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace WasteOnBoard.GpsTrack
{
	public class TrackTableViewCell : UITableViewCell
	{
		TrackViewController m_dataView;
		/// <summary>
		/// The same id TrackListViewSource dequeues with.
		/// </summary>
		public static readonly NSString ReusableId = new NSString ("PickupTrackTableViewCell");
		
		public TrackTableViewCell ()
			:base ()
		{
			this.InitializeView ();
		}
		
		public TrackTableViewCell (NSString identKey)
			: base (UITableViewCellStyle.Default, identKey)
		{
			this.InitializeView ();
			SelectionStyle = UITableViewCellSelectionStyle.Gray;
		}
		
		private void InitializeView()
		{
			m_dataView = new TrackViewController ();
			// Read from configuration once per cell; later changes go through the ShowJobNumber
			// setter.
			m_dataView.ShowJobNumber = Dalvaria.WasteOnBoard.Model.Settings.WobConfigFactory.Config.GpsTrack.UseJobs;
			this.ContentView.AddSubview (m_dataView.View);
		}
		
		#region info of the cell
		/// <summary>
		/// The hosted view is resized to the content view on each layout pass.
		/// </summary>
		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			CGRect contentFrame = this.ContentView.Frame;
			this.m_dataView.View.Frame = contentFrame;
		}
		
		public bool ShowJobNumber {
			set {
				this.m_dataView.ShowJobNumber = value;
			}
		}
		
		/// <summary>
		/// Zero until the hosted view is loaded.
		/// </summary>
		public nfloat CellHeight {
			get{ 
				return this.m_dataView.ContentHeightForTableViewCell;
			}
		}
		#endregion
		
		/// <summary>
		/// Redraws the labels, then asks for a layout so the frame is fitted again.
		/// </summary>
		public void UpdateCell(TrackInfo newData)
		{
			this.m_dataView.Update(newData);
			this.SetNeedsLayout ();
		}
	}
}
