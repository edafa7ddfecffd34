/*
 * Builds the picker from a UIKit date-picker mode and a frame, and passes the date, the change
 * event and the title straight through to the inner datePicker and labTitle, so callers never
 * touch those controls.
 */
using System;
using System.Drawing;
using Foundation;
using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// The date-and-time picker that DateTimeTextFieldDelegate shows for a text field.
	/// </summary>
	public partial class SimplePickerView
	{
		public SimplePickerView (UIDatePickerMode mode, RectangleF frame) : this ()
		{
			View.Frame = new CoreGraphics.CGRect (frame.X, frame.Y, frame.Width, frame.Height);
			// Date, Time and CountDownTimer map one to one; any other mode, DateAndTime included,
			// becomes PickerMode.DateAndTime.
			Mode = mode == UIDatePickerMode.Date ? PickerMode.Date : (mode == UIDatePickerMode.Time ? PickerMode.Time :
				(mode == UIDatePickerMode.CountDownTimer ? PickerMode.CountDownTimer : PickerMode.DateAndTime));
			UpdateView ();
		}

		public DateTime SelectedDate {
			get { return (DateTime)datePicker.Date; }
			set { datePicker.Date = value.ToNSDate (); }
		}

		public event EventHandler ValueChanged {
			// Handlers go onto the native picker itself, which raises ValueChanged for the user's
			// changes, so setting SelectedDate in code raises nothing.
			add { datePicker.ValueChanged += value; }
			remove { datePicker.ValueChanged -= value; }
		}

		public string TitleText { set { labTitle.Text = value; } }

		internal UIDatePicker DatePicker
		{
			get { return datePicker; }
		}
	}
}
