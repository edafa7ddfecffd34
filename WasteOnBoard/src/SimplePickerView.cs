/*
 * Presents one value picker: a single-column wheel of strings or numbers, or a date picker. Each
 * Set method records a mode, gives the wheel a fresh model or fills the date picker, then calls
 * UpdateView so that only the control for that mode shows. The Done button, wired in ViewDidLoad,
 * raises Done, and handlers then read the choice through SelectedString, SelectedStringIndex or
 * SelectedNumber. Before any Set call the mode is None: both controls are hidden, SelectedString
 * gives null and the other getters give 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;

namespace WasteOnBoard
{
	[Register("SimplePickerView")]
	public partial class SimplePickerView : UIViewController
	{

        public class StringPickerModel : UIPickerViewModel
        {
            private int m_width;
            private List<string> m_items;
            /// <summary>
            /// The chosen text itself, not its row; Selected overwrites it each time the wheel
            /// moves.
            /// </summary>
            private string m_selectedItem;

            public StringPickerModel(List<string> items, string selected)
            {
                m_width = 0;
                m_items = items;
                m_selectedItem = selected;
            }

            public int Width { set { m_width = value; } }
            public List<string> Items { get { return m_items; } }
            public string SelectedItem { get { return m_selectedItem; } }

            public override nint GetComponentCount(UIPickerView picker)
            {
                return 1;
            }

            public override nint GetRowsInComponent(UIPickerView picker, nint component)
            {
                return m_items.Count;
            }

            public override string GetTitle(UIPickerView picker, nint row, nint component)
            {
                return m_items[(int)row];
            }

            public override void Selected(UIPickerView picker, nint row, nint component)
            {
                m_selectedItem = m_items[(int)row];
            }

            public int SelectedRow
            {
                get
                {
                    // Finds the row holding the text that was passed in. If that text is not in
                    // the list, this is -1; if it appears twice, the first row is used.
                    return m_items.FindIndex(item => item == m_selectedItem);
                }
            }
        }

        public class NumberPickerModel : UIPickerViewModel
        {
            private int m_min;
            private int m_max;
            private int m_selectedNum;

            public NumberPickerModel(int min, int max, int selected)
            {
                m_min = min;
                m_max = max;
                m_selectedNum = selected;
            }

            public int Min { get { return m_min; } }
            public int Max { get { return m_max; } }
            public int SelectedNumber { get { return m_selectedNum; } }
            
            public override void Selected(UIPickerView picker, nint row, nint component)
            {
                // Rows count up from the minimum: with min 1, row 2 stands for 3.
                m_selectedNum = (int)row + m_min;
            }
        }

		public enum PickerMode
		{
			None = 0,
			StringItems,
			Numbers,
			Date,
			Time,
			DateAndTime,
			CountDownTimer
		}

        PickerMode m_mode;
        StringPickerModel m_stringPickerModel;
        NumberPickerModel m_numberPickerModel;

		#region Constructors

        public SimplePickerView (IntPtr handle) : base (handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public SimplePickerView (NSCoder coder) : base (coder)
        {
            Initialize();
        }

        public SimplePickerView () : base ("SimplePickerView_iPhone", null)
        {
            Initialize();
        }

        void Initialize () {}

		#endregion

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			btnDone.Clicked += done;
			UpdateView();
		}
		
        public event EventHandler Cancelled;
        public event EventHandler Done;
		
		public PickerMode Mode
		{
			get { return m_mode; }
			private set
			{
				// to show the best view
				m_mode = value;
			}
		}
				
		void UpdateView()
		{
			// The wheel is shown only for string and number modes, and the date picker only for
			// the four date-based modes. None hides both.
			picker.Hidden = (m_mode != PickerMode.StringItems && m_mode != PickerMode.Numbers);
			datePicker.Hidden = (m_mode != PickerMode.Date && m_mode != PickerMode.Time && 
				m_mode != PickerMode.DateAndTime && m_mode != PickerMode.CountDownTimer);
			// Any mode without its own case falls through to DateAndTime. That includes the wheel
			// modes, where the date picker is hidden anyway.
			datePicker.Mode = m_mode == PickerMode.Date ? UIDatePickerMode.Date :
				(m_mode == PickerMode.Time ? UIDatePickerMode.Time : (m_mode == PickerMode.CountDownTimer ? UIDatePickerMode.CountDownTimer :
				UIDatePickerMode.DateAndTime));
			if (View != null)
			{
				View.SetNeedsDisplay();
			}
		}
		
		public void SetStringItems(List<string> items, string selected, int width)
		{
			Mode = PickerMode.StringItems;
				
			m_stringPickerModel = new StringPickerModel(items, selected);
			m_stringPickerModel.Width = width;
			picker.Model = m_stringPickerModel;
			
			UpdateView();
            // Selection is set after the model is assigned and the view updated, so the row refers
            // to the new list.
            picker.Select(m_stringPickerModel.SelectedRow, 0, false);
		}

        public void SetStringItems(List<string> items, string selected)
        {
            SetStringItems(items, selected, 0);
        }

        public int MinuteInterval { set { datePicker.MinuteInterval = value; } }

		public void SetNumberRange(int min, int max, int selected)
		{
			Mode = PickerMode.Numbers;
			
			m_numberPickerModel = new NumberPickerModel(min, max, selected);
			picker.Model = m_numberPickerModel;
			
			UpdateView();
			// The inverse of the model's row mapping: min 1 with 3 selected starts on row 2.
			picker.Select(selected - min, 0, false);
		}
				
		public DateTime MinTime { set { datePicker.MinimumDate = value.ToNSDate(); } }
		public DateTime MaxTime { set { datePicker.MaximumDate = value.ToNSDate(); } }
		
		public void SetDateTime(DateTime min, DateTime max, DateTime selected, bool showDate, bool showTime)
		{
            // Without showDate the mode is Time whatever showTime says. (true, false) gives Date;
            // (true, true) gives DateAndTime.
            Mode = showDate ? (showTime ? PickerMode.DateAndTime : PickerMode.Date) : PickerMode.Time;
			
			datePicker.MinimumDate = min.ToNSDate();
			datePicker.MaximumDate = max.ToNSDate();
			datePicker.Date = selected.ToNSDate();
			
			UpdateView();
		}
		
		public void SetTimeSpan(TimeSpan selected)
		{
			Mode = PickerMode.CountDownTimer;

			datePicker.MinuteInterval = 5;
			// The duration is given in seconds: 90 minutes becomes 5400.
			datePicker.CountDownDuration = selected.TotalSeconds;

			UpdateView();
		}
		
		public string SelectedString 
		{ 
			get
			{
				// In number mode the number is returned as text, for example "3". Date modes give
				// null, so a date's value is not read here.
				return m_mode == PickerMode.StringItems ? m_stringPickerModel.SelectedItem : (m_mode == PickerMode.Numbers ? m_numberPickerModel.SelectedNumber.ToString() : null);
			}
		}
		
		public int SelectedStringIndex
		{ 
			get
			{
				// String mode can give -1 when the chosen text is not in the list. Number mode
				// gives the row, number minus min. Every other mode gives 0.
				return m_mode == PickerMode.StringItems ? 
					m_stringPickerModel.Items.FindIndex(item => item == m_stringPickerModel.SelectedItem) : 
					(m_mode == PickerMode.Numbers ? (m_numberPickerModel.SelectedNumber - m_numberPickerModel.Min) : 0);
			}
		}
		
		public int SelectedNumber { get { return m_mode == PickerMode.Numbers ? m_numberPickerModel.SelectedNumber : 0; } }

		[Outlet]
		UIPickerView picker { get; set; }

		[Outlet]
		UIDatePicker datePicker { get; set; }

		[Outlet]
		UIToolbar toolbar { get; set; }

		[Outlet]
		UILabel labTitle { get; set; }

		[Outlet]
		UIBarButtonItem btnDone { get; set; }

		/// <summary>
		/// Each outlet is disposed and then set to null, so a second call passes over the ones
		/// already released.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (picker != null) {
				picker.Dispose();
				picker = null;
			}
			if (datePicker != null) {
				datePicker.Dispose();
				datePicker = null;
			}
			if (toolbar != null) {
				toolbar.Dispose();
				toolbar = null;
			}
			if (labTitle != null) {
				labTitle.Dispose();
				labTitle = null;
			}
			if (btnDone != null) {
				btnDone.Dispose();
				btnDone = null;
			}
		}
		
		/// <summary>
		/// Done is raised with the tapped control as sender, not this view. OnClicked runs after
		/// the Done handlers.
		/// </summary>
		void done(object a, EventArgs c)
		{
			if (Done != null)
			{
				Done(a, c);
			}
			OnClicked(Enum.Done, a, c);
		}

		/// <summary>
		/// Mirrors done: Cancelled handlers run first, then OnClicked.
		/// </summary>
		void cancel(object a, EventArgs c)
		{
			if (Cancelled != null)
			{
				Cancelled(a, c);
			}
			OnClicked(Enum.Cancel, a, c);
		}
	}
}
