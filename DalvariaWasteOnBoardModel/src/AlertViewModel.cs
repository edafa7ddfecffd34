using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Alert view model.
	/// </summary>
	public class AlertViewModel
    {
        /// <summary>
        /// Resolved once, when the type is first used, so a later change of language does not
        /// update these defaults.
        /// </summary>
        public static readonly string DefaultCancelText = LanguageHelper.Text(Language.namedText.COMMON, Language.textKey.CANCEL);
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        public static readonly string DefaultConfirm;
        /// <summary>
        /// The sequence the cancel button takes.
        /// </summary>
        public const int ButtonIndexCancel = 1;

        public static readonly string DefaultOkText = LanguageHelper.Text(Language.namedText.COMMON, Language.textKey.OK);

		/// <summary>
		/// The m_title.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_title;

		/// <summary>
		/// The m_message.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_message;

		/// <summary>
		/// The m_cancel button.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AlertButton m_cancelButton;

		/// <summary>
		/// The m_buttons.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AlertButton> m_buttons;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.AlertViewModel"/> class.
		/// </summary>
		public AlertViewModel()
        {
            // The cancel button takes sequence 1, so any extra buttons should be numbered relative
            // to it if the order matters.
            CancelButton = new AlertButton { Title = DefaultCancelText, Sequence = ButtonIndexCancel };
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.AlertViewModel"/> class.
		/// </summary>
		/// <param name="cancel">Cancel.</param>
		public AlertViewModel(string cancel)
        {
            // A null or empty text is accepted as given and becomes the button title.
            CancelButton = new AlertButton { Title = cancel, Sequence = ButtonIndexCancel };
        }


		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.AlertViewModel"/> class.
		/// </summary>
		/// <param name="cancel">Cancel.</param>
		public AlertViewModel(AlertButton cancel)
        {
            // Used as given; passing null leaves the dialog without a cancel button.
            CancelButton = cancel;
        }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
            }
        }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message
        {
            get { return m_message; }
            set
            {
                m_message = value;
            }
        }

		/// <summary>
		/// Gets or Sets the cancel button.
		/// </summary>
		/// <value>The cancel button.</value>
		public AlertButton CancelButton
        {
            get { return m_cancelButton; }
            set
            {
                m_cancelButton = value;
            }
        }

		/// <summary>
		/// Gets or Sets the buttons.
		/// </summary>
		/// <value>The buttons.</value>
		public List<AlertButton> Buttons
        {
            get { return m_buttons; }
            set
            {
                // The list is stored by reference, so later changes to it by the caller also show
                // in the dialog.
                m_buttons = value;
            }
        }


    }

	/// <summary>
	/// Alert button.
	/// </summary>
	public class AlertButton
    {
		/// <summary>
		/// The m_title.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_title;

		/// <summary>
		/// The m_button click.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_buttonClick;

		/// <summary>
		/// The m_sequence.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_sequence;

		/// <summary>
		/// The m_delay for enable.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_delayForEnable;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.AlertButton"/> class.
		/// </summary>
		public AlertButton()
        { }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
            }
        }

		/// <summary>
		/// Gets or sets the button click.
		/// </summary>
		/// <value>The button click.</value>
		public Action ButtonClick
        {
            get { return m_buttonClick; }
            set
            {
                m_buttonClick = value;
            }
        }

		/// <summary>
		/// Gets or sets the sequence.
		/// </summary>
		/// <value>The sequence.</value>
		public int Sequence
        {
            get { return m_sequence; }
            set
            {
                m_sequence = value;
            }
        }

		/// <summary>
		/// Gets or sets the delay for enable.
		/// </summary>
		/// <value>The delay for enable.</value>
		public double DelayForEnable
        {
            // Stored as given; the unit is not defined here.
            set
            {
                m_delayForEnable = value;
            }
        }

		/// <summary>
		/// The action style, as UIKit numbers it: 0 default, 1 cancel, 2 destructive.
		/// </summary>
		public int ActionStyle { get; set; }

		/// <summary>
		/// The file of the button's icon; null for none.
		/// </summary>
		public string ImageName { get; set; }
    }
}
