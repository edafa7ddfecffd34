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

        /// <summary>
        /// Internal rather than private, so other types in this assembly can choose a phone or pad
        /// layout the same way.
        /// </summary>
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
        /// The model argument is not stored; only the parent, label and driver are kept.
        /// </summary>
        public DriverCard(TeamController parent, DriversTeamModel model, string label, Driver driver)
        {
            _parent = parent;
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
        }

        #endregion

        #region Methods

        void BtnAction_TouchUpInside(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changes the driver.
        /// </summary>
        /// <param name="newDriverNumber">New driver number.</param>
        void ChangeDriver(int newDriverNumber)
        {
        }

        /// <summary>
        /// Handlers are ignored, so CardItemUpdated never reaches subscribers.
        /// </summary>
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
