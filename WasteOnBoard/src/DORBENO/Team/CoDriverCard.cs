/*
 * Shows one co-driver slot of the team. A valid driver gets a Remove button and a locked number
 * field. Otherwise the card shows Add, which parses the typed number and asks the model to add a
 * Driver with this slot's sequence number. After a remove or a parsed add, the Changed callback
 * runs. ErrorOccured puts the message in the label and an alert; for a failed add it also counts
 * the failure and clears the slot back to its add state.
 */
using System;
using Foundation;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;


namespace WasteOnBoard.DORBENO.Team
{
    /// <summary>
    /// Codriver card.
    /// </summary>
    [Register("CoDriverCard")]
    public partial class CoDriverCard : UIViewController, ICardItem
    {
        #region Constants

        private static readonly string ProcessFailed;
        #endregion

        #region Designer outlets

        [Outlet]
        UIButton btnAction { get; set; }

        [Outlet]
        UILabel lblQuestion { get; set; }

        [Outlet]
        UITextField txtCoDriverNumber { get; set; }
        #endregion

        #region Fields

        /// <summary>
        /// Counts add failures reported through ErrorOccured; it is only ever incremented.
        /// </summary>
        private int _numberOfAddErrorsOccured;
        private readonly int _driverSequenceNumber;
        private string _label;
        private Driver _driver;
        /// <summary>
        /// Set through the write-only Changed property and called after each remove or add request
        /// sent to the model.
        /// </summary>
        private Action _clicked;
        private readonly DriversTeamModel _model;

        #endregion

        #region Computed Properties
        /// <summary>
        /// Sets the changed.
        /// </summary>
        /// <value>The changed.</value>
        public Action Changed { set { _clicked = value; } } // use for delegation.

        /// <summary>
        /// Sets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public Driver Driver { set { _driver = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// The card of the team's co-driver at this sequence number; with no driver it adds one.
        /// </summary>
        public CoDriverCard(DriversTeamModel model, int driverSequenceNumber, string label, Driver driver)
        {
            _model = model;
            _driverSequenceNumber = driverSequenceNumber;
            _label = label;
            _driver = driver;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The co-driver's number and name, and its button: remove the co-driver, or add the one
        /// whose number is typed.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Fixed frame: 320 wide and 110 high, holding the label row and the field and button
            // row.
            View.Frame = new CoreGraphics.CGRect(0, 0, 320, 110);
            lblQuestion = new UILabel(new CoreGraphics.CGRect(10, 5, 300, 30));
            // Number-pad keyboard, since the text is parsed as an int on Add.
            txtCoDriverNumber = new UITextField(new CoreGraphics.CGRect(10, 40, 190, 30)) { Placeholder = "Co-driver number", KeyboardType = UIKeyboardType.NumberPad };
            btnAction = new UIButton(new CoreGraphics.CGRect(210, 40, 100, 30));
            btnAction.TouchUpInside += BtnAction_TouchUpInside;
            View.AddSubviews(lblQuestion, txtCoDriverNumber, btnAction);
            UpdateControls();
        }

        #endregion

        #region Mehtods

        void BtnAction_TouchUpInside(object sender, EventArgs e)
        {
            // A driver that is present but not valid is treated like an empty slot, so the card
            // adds instead of removing.
            if (_driver != null && _driver.IsValid)
                _model.RemoveCoDriver(_driver);
            else
            {
                int number;
                // Empty or non-numeric text, such as "" or "12a", shows the error; nothing is
                // added and Changed does not run.
                if (!int.TryParse(txtCoDriverNumber.Text, out number))
                {
                    ErrorOccured(true, "Enter the co-driver's number.");
                    return;
                }
                // The new driver gets this card's sequence number and the typed number.
                _model.AddCoDriver(new Driver(_driverSequenceNumber, number, null, false));
            }
            // Runs after either model call; a failed parse has already returned above.
            if (_clicked != null)
                _clicked();
        }

        /// <summary>
        /// Errors the occured.
        /// </summary>
        /// <param name="actionIsAdd">If set to <c>true</c> action is add.</param>
        /// <param name="errorMessage">Error message.</param>
        public void ErrorOccured(bool actionIsAdd, string errorMessage)
        {
            // Only add errors clear the slot; after a remove error the driver stays, so the button
            // still reads Remove.
            if (actionIsAdd)
            {
                _numberOfAddErrorsOccured++;
                ClearDriverInformation();
            }
            lblQuestion.Text = errorMessage;
            // The alert title follows the action; the same message also stays in lblQuestion.
            AppDelegateCommon.SharedInstance.ShowAlert(actionIsAdd ? "Add co-driver" : "Remove co-driver", errorMessage, "OK");
        }

        /// <summary>
        /// Clears the driver information.
        /// </summary>
        private void ClearDriverInformation()
        {
            // Dropping the driver puts the controls back into the add state: an editable field and
            // an Add button.
            _driver = null;
            UpdateControls();
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        private void UpdateControls()
        {
            // The same validity test as the button handler, so the button's title always matches
            // what a tap will do.
            var known = _driver != null && _driver.IsValid;
            UpdateView();
            // The number can be typed only while the slot has no valid driver.
            txtCoDriverNumber.Enabled = !known;
            btnAction.SetTitle(known ? "Remove" : "Add", UIControlState.Normal);
        }

        #region ICardItem implementation

        public UIView CardView
        {
            get { return View; }
        }


        #endregion
        #pragma warning disable 169

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }
        #pragma warning restore 169
        private static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }
        public event System.EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        #endregion
    }
}
