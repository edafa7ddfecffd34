/*
 * Card showing the time and message of a job log, built for the ICardItem host. UpdateView fills
 * the labels from the given log or the last one, then raises CardItemUpdated so the host can
 * measure the card again.
 */
using System;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail.Log
{
	[Register("LogViewController")]
	public partial class LogViewController : UIViewController, ICardItem
	{
		const string ViewName = "LogView";

		/// <summary>
		/// Reads the shared session on each access.
		/// </summary>
		Session m_session { get { return AppDelegateCommon.SharedInstance.Session; } }
		
		public LogViewController ()
			:base (ViewName, null)
		{
		}

		#region View lifecycle
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}
		
		private JobLog m_log;

		public JobLog Log {
			set {
				this.m_log = value;
				this.UpdateView();
			}
		}

		public void UpdateView()
		{
			if (this.m_session != null) {
				if (this.m_session.Status == SessionStatus.Running) {
					var job = m_session.SelectedJob;
					// Without a log passed in, the helper's last log is shown.
					var log = this.m_log ?? Util.MyHelper.LastLog;
					// With no job or no log while running, the labels keep their previous text.
					if (job != null && log != null) {
						this.labTime.Text = log.EventTime.ToString("g");
						this.labLogMessage.Text = string.Format("{0}", log.Message);
					}
				} else {
					// A session that is not running shows dashes.
					this.labTime.Text = "--";
					this.labLogMessage.Text = "--";
				}
			}
			
			this.UpdateViewFrameSize ();
		}

		private void UpdateViewFrameSize()
		{
			this.OnCardItemUpdated ();
		}
		#endregion

		#region ICardView implementation
		
		/// <summary>
		/// Sizes the card to the view's frame, lays it out and returns the resulting height; zero
		/// before the view loads.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				if (this.IsViewLoaded) {
					UIView cardView = this.CardView;
					cardView.Frame = new CGRect (0,0, this.View.Frame.Width, this.View.Frame.Height);
					cardView.LayoutSubviews();
					return cardView.Frame.Height;
				} else {
					return 0.0f;
				}
			}
		}
		
		public UIView CardView
		{
			get
			{
				return this.View;
			}
		}
		
		public event EventHandler CardItemUpdated;
		
		private void OnCardItemUpdated()
		{
			if (this.CardItemUpdated != null)
			{
				this.CardItemUpdated (this, EventArgs.Empty);
			}
		}
		#endregion

		#region Outlets

		[Outlet]
		UILabel labTime { get; set; }

		[Outlet]
		UILabel labLogMessage { get; set; }

		#endregion
	}
}
