/*
 * Lets the user pick a date with a picker or with two shortcut buttons, and reports the choice
 * through the Done event. ViewDidLoad wires the handlers. The yesterday and today buttons set the
 * picker and finish at once, while the selected-date button finishes with whatever date the picker
 * holds.
 */
using System;
using UIKit;
using System.CodeDom.Compiler;
using Foundation;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// View controller for selecting a date.
	/// </summary>
	[Register("DateSelectController")]
	public class DateSelectController : UIViewController
	{
		public DateSelectController()
			: base("DateSelectController", null)
		{}

		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
		}

		#region View lifecycle

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			datePicker.ValueChanged += HandleDatePickerValueChanged;
			btnSelectedDate.TouchUpInside += HandleTouchUpInsideSelectedDate;
			btnYesterday.TouchUpInside += HandleTouchUpInsideYesterday;
			btnToday.TouchUpInside += HandleTouchUpInsideToday;
		}

		void HandleDatePickerValueChanged (object sender, EventArgs e)
		{
		}
		
		void HandleTouchUpInsideSelectedDate (object sender, EventArgs e)
		{
			OnDone();
		}		

		void HandleTouchUpInsideYesterday (object sender, EventArgs e)
		{
			// Yesterday is the current local time minus 24 hours, so the time of day is kept.
			datePicker.Date = (NSDate)(DateTime.Now - TimeSpan.FromDays(1));
			OnDone();
		}
		
		void HandleTouchUpInsideToday (object sender, EventArgs e)
		{
			datePicker.Date = (NSDate)DateTime.Now;
			OnDone();
		}

		public event EventHandler Done;
		private void OnDone()
		{
			// After this unsubscription a second tap on the selected-date button raises no Done,
			// because only ViewDidLoad attaches that handler again; the yesterday and today
			// buttons stay wired.
			btnSelectedDate.TouchUpInside -= HandleTouchUpInsideSelectedDate;

			// Copying the handler to a local means the null check and the call use the same
			// delegate.
			EventHandler done = Done;
			if(done!=null){
				done(this, EventArgs.Empty);
			}
		}
		
		public event EventHandler Cancelled;
		
		public override void ViewDidUnload()
		{
			base.ViewDidUnload();
			
			ReleaseDesignerOutlets();
		}

		#endregion
		
		public DateTime SelectedDate
		{
			set
			{
				// Reading View loads the view if needed, so the picker outlet is connected before
				// its date is set.
				if(View != null)
					datePicker.Date = (NSDate)value;
			}
		}

		#region Outlets

		[Outlet]
		private UIDatePicker datePicker { get; set; }

		[Outlet]
		private UIButton btnSelectedDate { get; set; }

		[Outlet]
		private UIButton btnYesterday { get; set; }

		[Outlet]
		private UIButton btnToday { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (datePicker != null) {
				datePicker.Dispose();
				datePicker = null;
			}

			if (btnSelectedDate != null) {
				btnSelectedDate.Dispose();
				btnSelectedDate = null;
			}

			if (btnYesterday != null) {
				btnYesterday.Dispose();
				btnYesterday = null;
			}

			if (btnToday != null) {
				btnToday.Dispose();
				btnToday = null;
			}
		}

		#endregion
	}
}
