/*
 * Shows one session statistics item: its name, its scheduled, completed, failed and pending
 * counts, and a progress bar for the completed share. The bar is created in place of a placeholder
 * label from the nib and takes that label's frame.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using CoreGraphics;

namespace WasteOnBoard.Summary
{
	public partial class StatisItemViewController : UIViewController
	{
		private PortionProgressBarView m_progressBar;

		public StatisItemViewController () : base ("StatisItemViewController", null)
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}

		#region View lifecycle

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			// The placeholder marks where the bar goes in the nib. It is hidden once the bar has
			// taken its frame.
			m_progressBar = new PortionProgressBarView (new CGRect(labPlaceHolder.Frame.Location, labPlaceHolder.Frame.Size));
            View.Add (m_progressBar);
			labPlaceHolder.Hidden = true;

		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();

			ReleaseDesignerOutlets ();
		}

		#endregion

        public nfloat ContentHeightForTableViewCell
        {
            // A fixed 96 points, read by the hosting cell's CellHeight.
            get { return 96.0f; }
        }

		public void Update (SessionStatisticsItem data)
		{
			labTitle.Text = data.Name;
			labScheduled.Text = data.ScheduledCount.ToString ();
            labCompleted.Text = data.CompletedCount.ToString();
			labFailed.Text = data.FailedCount.ToString ();
			labPending.Text = data.PendingCount.ToString ();
			// The fraction is scaled and truncated. For example, 0.756 becomes 75.
			m_progressBar.Progress = (int)(data.CompletedPercentage * 100);
		}
	}
}
