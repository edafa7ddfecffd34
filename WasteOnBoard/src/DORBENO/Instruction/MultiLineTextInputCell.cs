/*
 * A table cell loaded from its nib, with a title label and a multi-line text view. Setting Title
 * or InputText stores the value and pushes both stored texts to the outlets at once through
 * UpdateView. Enabled hides the label and makes the text read-only when false. GetTitle returns
 * what is currently in the text view, not the stored title.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;


namespace WasteOnBoard.DORBENO.Instruction
{
	[Register ("MultiLineTextInputCell")]
	public class MultiLineTextInputCell : UITableViewCell, IUpdatableView
	{
        public static readonly NSString Key = new NSString("MultiLineTextInputCell");
        public static readonly UINib Nib;

        private string _title;
        private string _instructionText;

        private float _cardHeight;
        bool _enabled;

	    /// <summary>
	    /// Loads the nib once, before the class is first used, so callers can create cells with
	    /// Nib.Instantiate.
	    /// </summary>
	    static MultiLineTextInputCell()  
		{
			Nib = UINib.FromName("MultiLineTextInputCell", NSBundle.MainBundle);
		}

		public MultiLineTextInputCell (IntPtr handle) : base (handle)
		{
		}

        /// <summary>
        /// Pushes the value to the label at once, so the outlets must already be connected.
        /// </summary>
        public string Title
        {
            set
            {
                _title = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Returns the text typed into the text view, which can differ from what was last set
        /// through InputText.
        /// </summary>
        public string GetTitle
        {
            get
            {
                return tvInput.Text;
            }
        }

        public string InputText
        {
            set
            {
                _instructionText = value;
                UpdateView();
            }
        }

        /// <summary>
        /// False hides the title label and makes the text view read-only.
        /// </summary>
        public bool Enabled { set { _enabled = value; lblTitle.Hidden = !_enabled; tvInput.Editable = _enabled; } }

        public float CardHeight
        {
            set
            {
                _cardHeight = value;
            }
        }

        #region IUpdatableView
        /// <summary>
        /// Replaces the text view's content with the stored text, so anything typed but not yet
        /// copied back is overwritten.
        /// </summary>
        public void UpdateView()
        {
            lblTitle.Text = _title;
            tvInput.Text = _instructionText;
        }
        #endregion

        #region View
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            ResizeForContent();
        }
        #endregion

        private void ResizeForContent()
        {
        }

        /// <summary>
        /// When editing ends, the typed text is copied into the stored text, so a later UpdateView
        /// keeps it.
        /// </summary>
        private void SetupTextFields()
        {
            this.tvInput.Ended += delegate(object s, EventArgs e)
            {
                tvInput.ResignFirstResponder();
                _instructionText = tvInput.Text;
                UpdateView();
            };
        }

		[Outlet]
		UILabel lblTitle { get; set; }

		[Outlet]
		UITextView tvInput { get; set; }

		/// <summary>
		/// Disposes each connected outlet and clears its reference.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (lblTitle != null) {
				lblTitle.Dispose ();
				lblTitle = null;
			}

			if (tvInput != null) {
				tvInput.Dispose ();
				tvInput = null;
			}
		}
	}
}
