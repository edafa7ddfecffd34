using System;
using System.Globalization;
using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// The picker as a popover that tells by its Tag which button closed it (the time spent
	/// section of the job detail).
	/// </summary>
	public partial class SimplePickerView
	{
		/// <summary>The button that closed the picker, as Tag holds it when Clicked is raised.</summary>
		public enum Enum
		{
			Cancel = 0,
			Done = 1,
			ResetByJobTiming = 2
		}

		public int Tag { get; private set; }

		/// <summary>Raised after Done or Cancel, with Tag telling which.</summary>
		public event EventHandler Clicked;

		/// <summary>Adds a Cancel button before Done in the toolbar.</summary>
		public bool ShowCancelButton
		{
			set
			{
				if (value)
					toolbar.Items = new[] { new UIBarButtonItem (UIBarButtonSystemItem.Cancel, cancel), btnDone };
				else
					toolbar.Items = new[] { btnDone };
			}
		}

		/// <summary>How many hours back from now the picker reaches.</summary>
		public int HourInterval { set { datePicker.MinimumDate = DateTime.Now.AddHours (-value).ToNSDate (); } }

		/// <summary>When set, the picker has no latest time.</summary>
		public bool UseMinTimeNoLimit { set { if (value) datePicker.MaximumDate = null; } }

		public TimeSpan SelectedTimeSpan { get { return TimeSpan.FromSeconds (datePicker.CountDownDuration); } }

		public void SetTimeMode (bool timeOnly)
		{
			Mode = timeOnly ? PickerMode.Time : PickerMode.DateAndTime;
			UpdateView ();
		}

		/// <summary>Shows the date and time a text in the given format holds.</summary>
		public void SetDate (string text, string format)
		{
			datePicker.Date = DateTime.ParseExact (text, format, CultureInfo.CurrentCulture).ToNSDate ();
		}

		void OnClicked (Enum button, object a, EventArgs c)
		{
			Tag = (int)button;
			if (Clicked != null)
				Clicked (a, c);
		}
	}
}
