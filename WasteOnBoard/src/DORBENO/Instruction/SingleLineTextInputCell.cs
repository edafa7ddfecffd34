/*
 * A nib-loaded table cell with a title label and a single-line text field. Its Title and InputText
 * setters only store values, and UpdateView copies them to the outlets. After the nib loads, the
 * end of editing writes the typed text back into the stored value. Selecting the cell raises Tap,
 * which a caller can use to focus the field.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Instruction
{
    [Register ("SingleLineTextInputCell")]
    public class SingleLineTextInputCell : UITableViewCell, IUpdatableView
    {
        public static readonly NSString Key = new NSString("SingleLineTextInputCell");
        public static readonly UINib Nib;
        private static readonly string DefaultTitle = "Title";        


		static SingleLineTextInputCell ()
		{
			Nib = UINib.FromName("SingleLineTextInputCell", NSBundle.MainBundle);
		}

        private string _title;
        private string _instruction;

        private bool _enabled;

        public SingleLineTextInputCell (IntPtr handle) : base (handle)
        {
		    // The label reads "Title" until Title is set and UpdateView runs.
		    _title = DefaultTitle;
		}
  
        /// <summary>
        /// Both setters only store the value; nothing changes on screen until UpdateView is called.
        /// </summary>
        public string Title { set { _title = value; } }
        public string InputText { set { _instruction = value;} }
        /// <summary>
        /// False hides the title label and disables the text field.
        /// </summary>
        public bool Enabled { set { _enabled = value; lblTitle.Hidden = !_enabled; txtTitle.Enabled = _enabled; } }

		public string GetTitle
		{
			get
			{
				return txtTitle.Text;
			}
		}

        /// <summary>Raised when the cell is selected (tapped).</summary>
        public event EventHandler Tap;

        /// <summary>
        /// Tap is raised only when the cell becomes selected, not when it is deselected.
        /// </summary>
        public override bool Selected
        {
            get { return base.Selected; }
            set
            {
                base.Selected = value;
                if (value)
                    Tap?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Puts the cursor in the text field.</summary>
        public void SelectedCell()
        {
            // Making the field first responder places the cursor in it and brings up the keyboard.
            txtTitle.BecomeFirstResponder();
        }

        #region IUpdatableView
        /// <summary>
        /// Overwrites the field with the stored text, replacing anything typed but not yet copied
        /// back.
        /// </summary>
        public void UpdateView()
        {
            lblTitle.Text = _title;
            txtTitle.Text = _instruction;
        }
        #endregion IUpdatableView

        #region View
        /// <summary>
        /// Outlets are connected by the time AwakeFromNib runs, so txtTitle is available to attach
        /// the handler to.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            SetupTextFields();
        }
        #endregion View

        private void SetupTextFields()
        {
            // When editing ends, the keyboard is dismissed and the typed text is kept as the
            // stored value.
            this.txtTitle.Ended += delegate(object s, EventArgs e)
            {
                txtTitle.ResignFirstResponder();
                _instruction = txtTitle.Text;
                UpdateView();
            };
        }

        [Outlet]
        UILabel lblTitle { get; set; }

        [Outlet]
        UITextField txtTitle { get; set; }
        
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
