/*
 * Shows a job's actual start, end and spent time and lets the driver edit each one with a time
 * picker laid over the root view. Update attaches the button handlers once, fills the labels and
 * stores the session and job. Each picker change writes straight into job.Extra and saves the job
 * through the session's job store. The handlers use the job and session from the last Update, so
 * Update must run with a non-null session before any button is tapped.
 */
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

		/// <summary>
		/// Guards WireupEvents so that repeated Update calls attach each handler only once.
		/// </summary>
		bool m_inited;
		/// <summary>
		/// Session and Job are set only by Update, and only when its session is not null.
		/// </summary>
		Session Session;
		Job Job;
		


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
			// Each editor builds a new picker on every tap, sized 320 by 216.
			var picker = new SimplePickerView(UIDatePickerMode.Time, new System.Drawing.RectangleF (0, 0, 320, 216));
			// The picker opens on today's date with the job's start time of day; DateTime.Today
			// only carries the time.
			picker.SelectedDate = DateTime.Today.Add(this.Job.Extra.ActualStartTime.TimeOfDay);
			// The picker's top edge sits 140 points above the bottom of the screen.
			picker.View.Frame = new CoreGraphics.CGRect (0, UIScreen.MainScreen.Bounds.Height - 140, picker.View.Frame.Width, picker.View.Frame.Height);
			picker.ValueChanged += delegate {
				// Each change keeps the start's date and swaps in the picked local time of day, so
				// picking 07:45 moves the start to 07:45 on the same day; the job is saved on
				// every change, not on Done.
				this.Job.Extra.ActualStartTime = this.Job.Extra.ActualStartTime.Date.Add(picker.SelectedDate.ToLocalTime().TimeOfDay);
				this.Session.Jobs.SaveJob(this.Job);
				this.SetNeedsDisplay();				
			};
			Window.RootViewController.View.AddSubview(picker.View);
			// Done only removes the picker, because each value was already saved when it changed.
			picker.Done += delegate { picker.View.RemoveFromSuperview(); };

		}


		void HandleTouchUpInsideEndTime(object sender, EventArgs e)
		{
			var picker = new SimplePickerView(UIDatePickerMode.Time, new System.Drawing.RectangleF (0, 0, 320, 216));
			picker.SelectedDate = DateTime.Today.Add(this.Job.Extra.ActualEndTime.TimeOfDay);
			picker.View.Frame = new CoreGraphics.CGRect (0, UIScreen.MainScreen.Bounds.Height - 140, picker.View.Frame.Width, picker.View.Frame.Height);
			picker.ValueChanged += delegate {
				// Same rule as the start time: the end keeps its date and takes the picked time of
				// day.
				this.Job.Extra.ActualEndTime = this.Job.Extra.ActualEndTime.Date.Add(picker.SelectedDate.ToLocalTime().TimeOfDay);
				this.Session.Jobs.SaveJob(this.Job);
				this.SetNeedsDisplay();	
			};

			Window.RootViewController.View.AddSubview(picker.View);
			picker.Done += delegate { picker.View.RemoveFromSuperview(); };					
		}


		void HandleTouchUpInsideSpentTime(object sender, EventArgs e)
		{
			var picker = new SimplePickerView(UIDatePickerMode.Time, new System.Drawing.RectangleF (0, 0, 320, 216));
			// The spent time is shown as a clock time, so 95 minutes becomes 1:35.
			picker.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, (int)(this.Job.Extra.ActualSpentTime.TotalMinutes / 60), (int)(this.Job.Extra.ActualSpentTime.TotalMinutes % 60), 0);
			picker.View.Frame = new CoreGraphics.CGRect (0, UIScreen.MainScreen.Bounds.Height - 140, picker.View.Frame.Width, picker.View.Frame.Height);
			picker.ValueChanged += delegate {
				// The picked clock time turns back into whole minutes, so 1:35 becomes 95 minutes;
				// the long cast drops any seconds.
				this.Job.Extra.ActualSpentTime = TimeSpan.FromMinutes((long)picker.SelectedDate.ToLocalTime().TimeOfDay.TotalMinutes);
				
				this.Session.Jobs.SaveJob(this.Job);
				
				// Only a redraw; the labels are filled by Update, not here.
				this.SetNeedsDisplay();
			};
			Window.RootViewController.View.AddSubview(picker.View);
			picker.Done += delegate { picker.View.RemoveFromSuperview(); };
					
		}

		#endregion


		public void Update(Session session, Job job)
		{
			

			if (!m_inited) {
				WireupEvents();
				m_inited = true;
			}

			// With a null session nothing is filled or stored, though the handlers are already
			// attached.
			if (session != null) {

				// Year 1 is DateTime's default value and is treated here as not set, so it shows
				// as 00:00.
				if (job.Extra.ActualStartTime.Year == 1) {
					this.labStartTime.Text = "00:00";
				}
				else 
				{
					this.labStartTime.Text = job.Extra.ActualStartTime.ToString("HH:mm");
				}
				
				if (job.Extra.ActualEndTime.Year == 1) {
					this.labEndTime.Text = "00:00";
				}
				else 
				{
					this.labEndTime.Text = job.Extra.ActualEndTime.ToString("HH:mm");
				}

                // hh is the hours part without the days, so 1 hour 35 minutes shows as 01:35.
                labSpentTime.Text = job.Extra.ActualSpentTime.ToString(@"hh\:mm");

				Session = session;
				Job = job;
				
			}
		}
		
		
		#region IUpdatable

		/// <summary>
		/// Empty: a redraw through this interface changes nothing, and the labels change only
		/// through Update.
		/// </summary>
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

		/// <summary>
		/// Disposes each outlet that is still set and nulls it.
		/// </summary>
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
