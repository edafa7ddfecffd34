/*
 * Holds three date-and-time pickers (start, end, reminder), a name field and two buttons, laid out
 * in one column in ViewDidLoad. The date properties convert between DateTime and the pickers'
 * NSDate and read back in local time, so callers only use the properties.
 */
using System;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard.JobDetail
{
	/// <summary>
	/// The form that puts a job in the device calendar: a name, start and end, and the time of
	/// its reminder. It starts at now, lasting an hour, with the reminder 15 minutes before.
	/// </summary>
	public class AddEventToCalendarView : UIViewController
	{
		readonly UIDatePicker m_start = new UIDatePicker { Mode = UIDatePickerMode.DateAndTime };
		readonly UIDatePicker m_end = new UIDatePicker { Mode = UIDatePickerMode.DateAndTime };
		readonly UIDatePicker m_alarm = new UIDatePicker { Mode = UIDatePickerMode.DateAndTime };

		public UITextField NameTextField { get; } = new UITextField { Placeholder = TextConstants.GetText ("Name") };
		public UIButton AddIntoCalendarButton { get; } = new UIButton (UIButtonType.System);
		public UIButton BackButton { get; } = new UIButton (UIButtonType.System);

		public AddEventToCalendarView ()
		{
			var now = DateTime.Now;
			JobStartDate = now;
			JobEndDate = now.AddHours (1);
			// Start, end and reminder come from one reading of the clock, so they stay exactly an
			// hour and 15 minutes apart.
			AlarmNotificationDate = now.AddMinutes (-15);
		}

		public DateTime JobStartDate {
			// The picker's NSDate is converted to a DateTime and then to local time, so the value
			// returned is local whatever kind was set.
			get { return ((DateTime)m_start.Date).ToLocalTime (); }
			set { m_start.Date = value.ToNSDate (); }
		}

		public DateTime JobEndDate {
			get { return ((DateTime)m_end.Date).ToLocalTime (); }
			set { m_end.Date = value.ToNSDate (); }
		}

		public DateTime AlarmNotificationDate {
			get { return ((DateTime)m_alarm.Date).ToLocalTime (); }
			set { m_alarm.Date = value.ToNSDate (); }
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			AddIntoCalendarButton.SetTitle (TextConstants.GetText ("Add to calendar"), UIControlState.Normal);
			BackButton.SetTitle (TextConstants.GetText ("Back"), UIControlState.Normal);
			// Stacks each view 10 points below the one before, at x 10 and 286 wide. Pickers are
			// 100 high and the rest 40, so the name field sits at 10, the start picker at 60 and
			// the end picker at 170.
			nfloat y = 10;
			foreach (UIView view in new UIView[] { NameTextField, m_start, m_end, m_alarm, AddIntoCalendarButton, BackButton }) {
				var height = view is UIDatePicker ? 100 : 40;
				view.Frame = new CGRect (10, y, 286, height);
				View.AddSubview (view);
				y += height + 10;
			}
		}
	}
}
