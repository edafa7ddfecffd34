/*
 * Shows the team's current driver, with a "Change driver" button. The button opens an action sheet
 * listing each of the model's valid co-drivers by display name, plus Cancel. Choosing a co-driver
 * passes that co-driver's number to the model's ChangeDriver; the card does not redraw itself as
 * part of that step.
 */
using System;
using Foundation;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Team
{
    /// <summary>
    /// Cell for teams
    /// </summary>
    [Register("DriverCard")]
    public partial class DriverCard : UIViewController, ICardItem
    {
        #region Constants	

        #endregion

        #region Designer outlets
        [Outlet]
        UIButton btnAction { get; set; }

        [Outlet]
        UILabel lblDriverNumber { get; set; }

        [Outlet]
        UILabel lblQuestion { get; set; }
        #endregion

        #region Fields

        private readonly string _label;
        private readonly Driver _driver;
        private TeamController _parent;
        private readonly DriversTeamModel _model;

        #endregion

        #region Computed Properties

        /// <summary>
        /// Sets the changed.
        /// </summary>
        /// <value>The changed.</value>
        public Action<Session> Changed
        {
            set
            {
            }
        }

        internal static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public UIView CardView
        {
            get { return View; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The card of the team's driver; its button hands the wheel to a co-driver.
        /// </summary>
        public DriverCard(TeamController parent, DriversTeamModel model, string label, Driver driver)
        {
            _parent = parent;
            _model = model;
            _label = label;
            _driver = driver;
        }

        #endregion

        #region Overrides


        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Fixed frame: 320 wide and 110 high.
            View.Frame = new CoreGraphics.CGRect(0, 0, 320, 110);
            // The number label takes the left 60 points of the top row, and lblQuestion takes the
            // rest.
            lblDriverNumber = new UILabel(new CoreGraphics.CGRect(10, 5, 60, 30));
            lblQuestion = new UILabel(new CoreGraphics.CGRect(80, 5, 230, 30));
            // The button spans the card's width below the labels.
            btnAction = new UIButton(new CoreGraphics.CGRect(10, 40, 300, 30));
            btnAction.SetTitle("Change driver", UIControlState.Normal);
            btnAction.TouchUpInside += BtnAction_TouchUpInside;
            View.AddSubviews(lblDriverNumber, lblQuestion, btnAction);
            UpdateView();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The co-drivers are offered; the one chosen becomes the driver.
        /// </summary>
        void BtnAction_TouchUpInside(object sender, EventArgs e)
        {
            var sheet = UIAlertController.Create("Change driver", null, UIAlertControllerStyle.ActionSheet);
            // With no valid co-drivers, the sheet holds only Cancel.
            foreach (var codriver in _model.ValidCoDrivers)
            {
                // The number is copied into a local, so each action's lambda keeps its own
                // co-driver's number until that action is chosen.
                var number = codriver.Number;
                sheet.AddAction(UIAlertAction.Create(codriver.DisplayName, UIAlertActionStyle.Default, a => ChangeDriver(number)));
            }
            // Cancel has no handler and closes the sheet without changes.
            sheet.AddAction(UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, null));
            // The sheet is presented through AppDelegateCommon.SharedInstance rather than by this
            // controller.
            AppDelegateCommon.SharedInstance.ShowAlert(sheet);
        }

        /// <summary>
        /// Changes the driver.
        /// </summary>
        /// <param name="newDriverNumber">New driver number.</param>
        void ChangeDriver(int newDriverNumber)
        {
            // The model carries out the change; nothing on the card is refreshed here.
            _model.ChangeDriver(newDriverNumber);
        }

        public event EventHandler CardItemUpdated
        {
            add
            {
            }
            remove
            {
            }
        }
        #pragma warning disable 169

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }
        #pragma warning restore 169

        #endregion
    }
}
