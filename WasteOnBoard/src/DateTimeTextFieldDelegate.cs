/*
 * Replaces a text field's keyboard with a SimplePickerView date picker. On a phone the picker is
 * shown in a plain controller through AppDelegateCommon's ShowAlert; on other devices it is shown
 * in a popover anchored at the field. Each change of the picker's value writes the date into the
 * field. Done raises Saved and closes the picker; Cancel only closes it. The field stays disabled
 * while the picker is up, and EditingEnded enables it again.
 */
using System;
using System.Linq;
using System.Drawing;
using UIKit;
using Foundation;
using CoreGraphics;

namespace WasteOnBoard
{
	internal class DateTimeTextFieldDelegate : UITextFieldDelegate
	{
		private string m_titleText;
        private SimplePickerView m_picker;
        private UIPopoverController m_popOver;
        private UIViewController m_phonePicker;

		public DateTimeTextFieldDelegate ()
		{
		}

		public DateTimeTextFieldDelegate (UITextField textField) : this ()
		{
			m_titleText = textField.Placeholder;
		}

		/// <summary>
		/// A delegate whose picker shows the given mode, for a field of the given screen.
		/// </summary>
		public DateTimeTextFieldDelegate (UIViewController controller, UIDatePickerMode mode) : this ()
		{
			// The picker is 320 by 216 points and shows the given mode.
			m_picker = new SimplePickerView (mode, new RectangleF (0, 0, 320, 216));
		}

		/// <summary>
		/// The format the chosen date is written in; the default text of the date when null.
		/// </summary>
		public string DateFormatter { get; set; }

		public UIDatePicker DatePicker
		{
			get { return m_picker?.DatePicker; }
		}

        /// <summary>
        /// A date set before the first edit makes the picker that edit then shows.
        /// </summary>
        public DateTime SelectedDateTime { set { m_picker = m_picker ?? new SimplePickerView (UIDatePickerMode.DateAndTime, new RectangleF (0, 0, 320, 216)); m_picker.SelectedDate = value;} }

        public string TitleText { set { m_titleText = value; } }

		public event EventHandler Saved;

        public override void EditingStarted (UITextField textField)
        {
            // Do not allow keybord input
            textField.Enabled = false;
            // With no picker made by a constructor or by SelectedDateTime, the first edit creates
            // one in DateAndTime mode.
            if (m_picker == null)
            {
                m_picker = new SimplePickerView (UIDatePickerMode.DateAndTime, new RectangleF (0, 0, 320, 216));
            }
            m_picker.ValueChanged += (object a, EventArgs c) => {
                // DateFormatter is a .NET date format string. Without one, the date's default text
                // is used.
                textField.Text = DateFormatter == null ? m_picker.SelectedDate.ToString () : m_picker.SelectedDate.ToString (DateFormatter);
            };
            m_picker.Cancelled += (object a, EventArgs c) => {
                EditingEnded (textField);
                if (m_popOver!= null) {
                    m_popOver.Dismiss (true);
                    m_popOver.Dispose ();
                    m_popOver = null;
                }
                m_phonePicker?.DismissViewController (true, null);
                m_phonePicker = null;
            };

            m_picker.Done += (object a, EventArgs c) => {
                EditingEnded (textField);
                // Saved fires while the popover or the phone's picker is open.
                if (Saved != null && (m_popOver != null || m_phonePicker != null))
                    Saved (m_picker, EventArgs.Empty);
                if (m_popOver!= null) {
                    m_popOver.Dismiss (true);
                    m_popOver.Dispose ();
                    m_popOver = null;
                }
                m_phonePicker?.DismissViewController (true, null);
                m_phonePicker = null;
            };
            // The title is the field's placeholder, or the text set through TitleText.
            m_picker.TitleText = m_titleText;

            if (UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone)
            {
                // A screen wider than 770 points counts as landscape, so the picker spans 770
                // points; otherwise it spans 320.
                if (UIScreen.MainScreen.Bounds.Width > 770) //horizontal
                    m_picker.View.Frame = new CGRect(0, 0, 770, 216);
                else
                    m_picker.View.Frame = new CGRect(0, 0, 320, 216);

                var vc = new UIViewController();

                vc.View.AddSubview (m_picker.View);
                ((AppDelegateCommon)AppDelegateCommon.SharedInstance).ShowAlert (vc);
                // Kept so that Done and Cancel can dismiss it.
                m_phonePicker = vc;
            }
            else
            {
                var vc = new UIViewController();
                vc.View.Frame = new CGRect(0, 0, 320, 216);

                vc.View.AddSubview (m_picker.View);

                m_popOver = new UIPopoverController (vc);
                m_popOver.BackgroundColor = UIColor.White;
                // The popover's arrow points at the field's frame within the field's superview.
                m_popOver.PresentFromRect (textField.Frame, textField.Superview, UIPopoverArrowDirection.Any, true);
            }
        }

		/// <summary>
		/// Gives up the focus and enables the field again, so it can start the next edit.
		/// </summary>
		public override void EditingEnded (UITextField textField)
		{
            textField.ResignFirstResponder();
            textField.Enabled = true;
		}
	}
}
