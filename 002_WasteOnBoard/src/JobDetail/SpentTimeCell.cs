using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;



namespace WasteOnBoard.JobDetail
{
    [Register("SpentTimeCell")]
	public partial class SpentTimeCell : UITableViewCell, IUpdatableView
	{
		public static readonly NSString Key = new NSString ("SpentTimeCell");
		public static readonly UINib Nib;

		bool m_inited;
		


		#region Constructors

		public SpentTimeCell (IntPtr handle) : base (handle)
		{   
		}
		
		void WireupEvents()
		{
				
			this.btnEditStartTime.TouchUpInside += HandleTouchUpInsideStartTime;

			this.btnEditEndTime.TouchUpInside += HandleTouchUpInsideEndTime;

			this.btnEditSpentTime.TouchUpInside += HandleTouchUpInsideSpentTime;
		}

		


		void HandleTouchUpInsideStartTime(object sender, EventArgs e)
		{
			var picker = new SimplePickerView();
			picker.WatchKeyboardFrame = true;
			// Only the time of day is edited. It is placed on today's date for the picker, and the
			// stored date is kept when the value is written back.
			picker.CurrentDate = DateTime.Today.Add(this.Session.Timespan.ActualTimespan.Start.TimeOfDay);
			// The picker is placed 140 pt above the bottom of the main screen.
			picker.Frame = new System.Drawing.RectangleF (0, ApplicationHelper.MainScreenBounds.Height - 140, (float)picker.Frame.Width, (float)picker.Frame.Height);
			picker.UpdateValues += delegate {
				this.Session.Timespan.ActualTimespan.Start = this.Session.Timespan.ActualTimespan.Start.Date.Add(picker.CurrentDate.TimeOfDay);
				this.Job.UpdateSessions(this.Session);
				this.SetNeedsDisplay();				
			};
			NavigationController.View.AddSubview(picker);
			NavigationController.View.AddSubview(picker.AccessoryView);

		}


		void HandleTouchUpInsideEndTime(object sender, EventArgs e)
		{
			var picker = new SimplePickerView();
			picker.WatchKeyboardFrame = true;
			picker.CurrentDate = DateTime.Today.Add(this.Session.Timespan.ActualTimespan.End.TimeOfDay);
			picker.Frame = new System.Drawing.RectangleF (0, ApplicationHelper.MainScreenBounds.Height - 140, (float)picker.Frame.Width, (float)picker.Frame.Height);
			picker.UpdateValues += delegate {
				// As with start, the date part of End is kept and only its time of day changes, so
				// End can end up earlier than Start.
				this.Session.Timespan.ActualTimespan.End = this.Session.Timespan.ActualTimespan.End.Date.Add(picker.CurrentDate.TimeOfDay);
				this.Job.UpdateSessions(this.Session);
				this.SetNeedsDisplay();	
			};

			NavigationController.View.AddSubview(picker);
			NavigationController.View.AddSubview(picker.AccessoryView);					
		}


		void HandleTouchUpInsideSpentTime(object sender, EventArgs e)
		{
			var picker = new SimplePickerView();
			picker.WatchKeyboardFrame = true;
			// Minutes are shown as a clock time, e.g. 135 minutes becomes 02:15. This throws once
			// the value reaches 1440 minutes (24 h), because the hour would be 24.
			picker.CurrentDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, (int)(this.Session.TimeMinutes / 60), (int)(this.Session.TimeMinutes % 60), 0);
			picker.Frame = new System.Drawing.RectangleF (0, ApplicationHelper.MainScreenBounds.Height - 140, (float)picker.Frame.Width, (float)picker.Frame.Height);
			picker.UpdateValues += delegate {
				// The picked time of day is converted back to minutes, so spent time is capped
				// below 24 hours.
				this.Session.TimeMinutes = (long)picker.CurrentDate.TimeOfDay.TotalMinutes;
				
				this.Job.UpdateSessions(this.Session);
				
				this.SetNeedsDisplay();
			};
			NavigationController.View.AddSubview(picker);
			NavigationController.View.AddSubview(picker.AccessoryView);
					
		}

		#endregion


		public void Update(Session session, Job job)
		{
			

			// Handlers are wired only on the first Update, so repeated calls on a reused cell
			// don't add duplicate handlers.
			if (!m_inited) {
				WireupEvents();
				m_inited = true;
			}

			if (session != null) {

				// Year 1 is the DateTime default, meaning the time is unset, so "00:00" is shown
				// in its place.
				if (session.Timespan.ActualTimespan.Start.Year == 1) {
					this.labStartTime.Text = "00:00";
				}
				else 
				{
					this.labStartTime.Text = session.Timespan.ActualTimespan.Start.ToLocalTimeZone().ToTimeString();
				}
				
				if (session.Timespan.ActualTimespan.End.Year == 1) {
					this.labEndTime.Text = "00:00";
				}
				else 
				{
					this.labEndTime.Text = session.Timespan.ActualTimespan.End.ToLocalTimeZone().ToTimeString();
				}

                labSpentTime.Text = session.TimeSpent;

				// Session and Job are only stored when session is non-null, so the edit handlers
				// use whatever was stored from the last non-null update.
				Session = session;
				Job = job;
				
			}
		}
		
		
		#region IUpdatable

		public void UpdateView()
		{
			
		}
		
		#endregion

		#region Outlets

		[Outlet]
		UIButton btnEditEndTime { get; set; }

		[Outlet]
		UIButton btnEditSpentTime { get; set; }

		[Outlet]
		UIButton btnEditStartTime { get; set; }

		[Outlet]
		UILabel labEndTime { get; set; }

		[Outlet]
		UILabel labSpentTime { get; set; }

		[Outlet]
		UILabel labStartTime { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (btnEditEndTime != null) {
				btnEditEndTime.Dispose ();
				btnEditEndTime = null;
			}
			if (btnEditSpentTime != null) {
				btnEditSpentTime.Dispose ();
				btnEditSpentTime = null;
			}
			if (btnEditStartTime != null) {
				btnEditStartTime.Dispose ();
				btnEditStartTime = null;
			}
			if (labEndTime != null) {
				labEndTime.Dispose ();
				labEndTime = null;
			}
			if (labSpentTime != null) {
				labSpentTime.Dispose ();
				labSpentTime = null;
			}
			if (labStartTime != null) {
				labStartTime.Dispose ();
				labStartTime = null;
			}
		}

		#endregion
	}
}
