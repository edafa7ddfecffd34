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

        /// <summary>
        /// Never assigned, so it stays null unless a static initializer elsewhere in the class sets
        /// it.
        /// </summary>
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

        private int _numberOfAddErrorsOccured;
        private readonly int _driverSequenceNumber;
        private string _label;
        private Driver _driver;
        private Action _clicked;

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
        /// The model is not stored; the sequence number and label are fixed for the card's
        /// lifetime.
        /// </summary>
        public CoDriverCard(DriversTeamModel model, int driverSequenceNumber, string label, Driver driver)
        {
            _driverSequenceNumber = driverSequenceNumber;
            _label = label;
            _driver = driver;
        }

        #endregion

        #region Overrides

        public override void ViewDidLoad()
        {
        }

        #endregion

        #region Mehtods

        void BtnAction_TouchUpInside(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Errors the occured.
        /// </summary>
        /// <param name="actionIsAdd">If set to <c>true</c> action is add.</param>
        /// <param name="errorMessage">Error message.</param>
        public void ErrorOccured(bool actionIsAdd, string errorMessage)
        {

        }

        /// <summary>
        /// Clears the driver information.
        /// </summary>
        private void ClearDriverInformation()
        {
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        private void UpdateControls()
        {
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
        /// <summary>
        /// Empty accessors, so subscriptions to CardItemUpdated have no effect.
        /// </summary>
        public event System.EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        #endregion
    }
}
