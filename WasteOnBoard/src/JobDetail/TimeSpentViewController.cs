/*
 * Shows a job's actual start, end and spent times as labels and lets the driver edit each one
 * through a picker in a popover. Update must run before any button is tapped: it stores the job,
 * wires the three edit buttons once, fills the labels from job.Extra and styles the buttons. Each
 * handler presets its picker from the label's current text and, on confirmation, rewrites only
 * that label, never m_job. When the job counts spent time by timestamps, editing start or end
 * recomputes spent as end minus start. Only one popover is open at a time, because ShowPopOver
 * first closes the previous one.
 */
using System;

using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;

using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace WasteOnBoard.JobDetail
{
	[Register ("TimeSpentViewController")]
	public partial class TimeSpentViewController : UIViewController, ISectionCell
	{
		#region Private Variables

		const string ViewName = "TimespentView";
		// The pickers step by 5 minutes, as the spent time picker does, and reach a day back.
		const int MinuteInterval = 5;
		/// <summary>
		/// Default hour range for the end picker, used when the end label is empty or its date is
		/// not in the past.
		/// </summary>
		const int MaxEarlyHours = 24;
		/// <summary>
		/// Guards HookUpEvents, because Update can run many times and each extra subscription would
		/// run a handler again on a single tap.
		/// </summary>
		bool m_hookUpEventsDone;
		/// <summary>
		/// Set by Update. The handlers read the actual start and end dates and
		/// TimeSpentByTimestamps from it.
		/// </summary>
		Job m_job;

		/// <summary>
		/// The popover that is open now, or null. HidePopOver dismisses it, disposes it and clears
		/// it.
		/// </summary>
		UIPopoverController m_popOver;
		/// <summary>
		/// Filled by SectionCell.Get through ref. ShowPopOver uses it to pick the arrow direction.
		/// </summary>
		UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			return SectionCell.Get(this, ref m_tableViewCell);
		}

		/// <summary>
		/// The row is as tall as the view's frame, so the nib's height sets the row height.
		/// </summary>
		public nfloat GetCellHeight()
		{
			return View.Frame.Height;
		}

		#endregion

		#region Constructors

		public TimeSpentViewController ()
			: base (ViewName, null)
		{
		}

		#endregion

		#region Override Methods

		public override void DidReceiveMemoryWarning ()
		{
			
		}

		public override void ViewDidLoad ()
		{
			
		}

		#endregion

		#region Methods

		void HookUpEvents ()
		{
			if (m_hookUpEventsDone)
				return;

			// Start Time
			btnEditStartTime.TouchUpInside += HandleTouchUpInsideStartTime;
			// End Time
			btnEditEndTime.TouchUpInside += HandleTouchUpInsideEndTime;
			// Spent Time
			btnEditSpentTime.TouchUpInside += HandleTouchUpInsideSpentTime;

			m_hookUpEventsDone = true;
		}

		void HandleTouchUpInsideStartTime (object sender, EventArgs e)
		{
			var button = sender as UIButton;

			var picker = new SimplePickerView (UIDatePickerMode.Time, new System.Drawing.RectangleF (0, 0, 320, 216)) {
				MinuteInterval = MinuteInterval,
				ShowCancelButton = DateTime.Today == m_job.Extra.ActualStartTime.Date
			};
			picker.Clicked += (a, c) => {
				HidePopOver ();

				// if canceled then do nothing
				var timeTag = 0;
				// A tag of 0 closes the picker with both labels unchanged.
				if (picker.Tag == timeTag)
					return;

				// Keeps the date before the first space and replaces only the time, so the label
				// stays in the "g" layout that Update wrote.
				var dateString = labStartTime.Text.Substring (0, labStartTime.Text.IndexOf (' '));
				var timeString = picker.SelectedDate.ToLocalTime ().ToString ("t");
				labStartTime.Text = dateString + " " + timeString;

				if (m_job.TimeSpentByTimestamps) {
					// Spent time is recomputed from the two labels. For example, start 08:15 and
					// end 10:45 give 02:30:00.
					var spentTime = DateTime.Parse (labEndTime.Text) - DateTime.Parse (labStartTime.Text);
					labSpentTime.Text = spentTime.ToString ();
				}
			};
			picker.SetTimeMode (true);
			// The picker opens at the label's time, read with the same "g" format that Update
			// used.
			picker.SetDate (labStartTime.Text, "g");
			ShowPopOver (button, picker);
		}

		void HandleTouchUpInsideEndTime (object sender, EventArgs e)
		{
			var button = sender as UIButton;

			// Adjust picker show time only if end time is not empty
			var endTimeRange = MaxEarlyHours;
			// An empty end label keeps the default range of MaxEarlyHours.
			if (labEndTime.Text.Length > 0) {
				// A date-only string parses to midnight, so comparing it with today's midnight
				// gives whole days.
				var dateString = labEndTime.Text.Substring (0, labEndTime.Text.IndexOf (' '));
				var date = DateTime.Parse (dateString);
				// Only dates after year 1900 narrow the range. For example, an end date 2 days
				// before today gives 2 × 24 = 48 hours; today or a later date keeps MaxEarlyHours.
				if (date.Year > 1900) {
					var today = DateTime.Today;
					var maxBack = (today - date).TotalDays;
					if (maxBack > 0)
						endTimeRange = (int)(maxBack * 24);
				}
			}

			var picker = new SimplePickerView (UIDatePickerMode.Time, new System.Drawing.RectangleF (0, 0, 320, 216)) {
				MinuteInterval = MinuteInterval,
				ShowCancelButton = DateTime.Today == m_job.Extra.ActualEndTime.Date,
				HourInterval = endTimeRange,
				UseMinTimeNoLimit = true
			};
			picker.Clicked += (a, c) => {
				HidePopOver ();

				// if canceled then do nothing
				var timeTag = 0;
				if (picker.Tag == timeTag)
					return;

				var dateString = labEndTime.Text.Substring (0, labEndTime.Text.IndexOf (' '));
				var timeString = picker.SelectedDate.ToLocalTime ().ToString ("t");
				labEndTime.Text = dateString + " " + timeString;

				if (m_job.TimeSpentByTimestamps) {
					var spentTime = DateTime.Parse (labEndTime.Text) - DateTime.Parse (labStartTime.Text);
					labSpentTime.Text = spentTime.ToString ();
				}
			};
			picker.SetTimeMode (true);
			picker.SetDate (labEndTime.Text, "g");
			ShowPopOver (button, picker);
		}

		void HandleTouchUpInsideSpentTime (object sender, EventArgs e)
		{
			var button = sender as UIButton;

			// A count-down picker chooses a duration rather than a clock time.
			var picker = new SimplePickerView (UIDatePickerMode.CountDownTimer, new System.Drawing.RectangleF (0, 0, 320, 216));
			picker.Clicked += (a, c) => {
				HidePopOver ();

				// if canceled then do nothing
				if (picker.Tag == (int)SimplePickerView.Enum.Cancel)
					return;

				// Done takes the picked duration. ResetByJobTiming takes the job's measured local
				// time, or shows an alert when the job has none.
				if (picker.Tag == (int)SimplePickerView.Enum.Done)
					labSpentTime.Text = picker.SelectedTimeSpan.ToString ();
				else if (picker.Tag == (int)SimplePickerView.Enum.ResetByJobTiming) {
					var time = m_job.JobTimeSpentLocal;
					if (time == null) {
						AppDelegateCommon.SharedInstance.ShowAlert (
							TextConstants.GetText ("Timing"),
							TextConstants.GetText ("No spent time found"),
							TextConstants.GetText ("OK")
						);
					} else
						labSpentTime.Text = time.Value.ToString ();
				}
			};
			// TimeSpan.Parse reads back the TimeSpan.ToString text that Update and this handler
			// write into the label.
			picker.SetTimeSpan (TimeSpan.Parse (labSpentTime.Text));
			ShowPopOver (button, picker);
		}

		void ShowPopOver (UIView button, UIViewController contentViewController)
		{
			HidePopOver ();
			// The popover content is fixed at 320 × 220 points.
			contentViewController.PreferredContentSize = new CGSize (320, 220);

			UIPopoverArrowDirection direction = UIPopoverArrowDirection.Right;
			CGRect rect = new CGRect (0, 0, 0, button.Bounds.Height);

			if (m_tableViewCell != null) {
				// Inside a table cell the arrow points down when the cell's bounds end below 668
				// points, otherwise up. Outside a cell it points right.
				if ((m_tableViewCell.Bounds.Y + m_tableViewCell.Bounds.Height) > 668)
					direction = UIPopoverArrowDirection.Down;
				else
					direction = UIPopoverArrowDirection.Up;
				rect.Height = rect.Height / 3;
			}

			m_popOver = new UIPopoverController (contentViewController);
			// The popover is anchored on the tapped button's own bounds.
			m_popOver.PresentFromRect (button.Bounds, button, direction, true);
		}

		void HidePopOver ()
		{
			if (m_popOver != null) {
				m_popOver.Dismiss (true);
				m_popOver.Dispose ();
				// Clearing the field makes the next ShowPopOver create a fresh popover.
				m_popOver = null;
			}
		}

		static string LogSource = "Time Spent View";

		#endregion

		public void Update (Session session, Job job)
		{
			m_job = job;
			HookUpEvents ();

			// The labels use the local "g" format (short date, then time), which the edit handlers
			// split at the first space.
			labStartTime.Text = job.Extra.ActualStartTime.ToString ("g");
			labEndTime.Text = job.Extra.ActualEndTime.ToString ("g");
			// Spent time is written as a TimeSpan string, which the spent-time picker parses back.
			labSpentTime.Text = job.Extra.ActualSpentTime.ToString ();

			UpdateView ();
		}

		void UpdateView ()
		{
			// Each edit button shows a FontAwesome chevron glyph at 18 points, tinted with this
			// one colour.
			var asText = UIColor.FromRGB (0, 104, 182);

			{ // Start Time Button
				btnEditStartTime.SetTitle (FontAwesomeIcons.fa_chevron_down, UIControlState.Normal);
				btnEditStartTime.TintColor = asText;
				btnEditStartTime.Font = UIFont.FromName ("FontAwesome", 18);
			} // Start Time Button

			{ // End Time Button
				btnEditEndTime.SetTitle (FontAwesomeIcons.fa_chevron_down, UIControlState.Normal);
				btnEditEndTime.TintColor = asText;
				btnEditEndTime.Font = UIFont.FromName ("FontAwesome", 18);
			} // End Time Button

			{ // Spent Time Button
				btnEditSpentTime.SetTitle (FontAwesomeIcons.fa_chevron_down, UIControlState.Normal);
				btnEditSpentTime.TintColor = asText;
				btnEditSpentTime.Font = UIFont.FromName ("FontAwesome", 18);
			} // Spent Time Button
		}
	}
}
