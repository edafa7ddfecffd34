using System;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using CoreGraphics;

namespace WasteOnBoard.DORBENO.Break
{
    [Register("DriverBreakCard")]
    public partial class DriverBreakCard : UIViewController, ICardItem
    {
        private readonly Driver _driver;
        private EventHandler<DriverBreakEventArgs> _onDriverChange;
        /// <summary>
        /// Two-digit zero text, presumably for the hour, minute and second labels when there is no
        /// duration to show.
        /// </summary>
        private const string DefaultTime = "00";

        /// <summary>
        /// Chains to the two-argument constructor first, so _driver is set before the handler is
        /// attached.
        /// </summary>
        public DriverBreakCard(Driver driver, DriversTeamModel model, EventHandler<DriverBreakEventArgs> onCurrentDriverChange)
            : this(driver, model)
        {
            OnDriverChange += onCurrentDriverChange;
        }

        /// <summary>
        /// The model argument is not kept; only the driver is stored.
        /// </summary>
        public DriverBreakCard(Driver driver, DriversTeamModel model)
        {
            _driver = driver;
        }

        #region Computed Properties

        [Outlet]
        UILabel lblDriverNumber { get; set; } 
        [Outlet]
        UILabel lblHour { get; set; } 
        [Outlet]
        UILabel lblMin { get; set; } 
        [Outlet]
        UILabel lblSec { get; set; } 
        [Outlet]
        UISegmentedControl segmentWorkState { get; set; }

        /// <summary>
        /// Gets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public Driver Driver { get { return _driver; } }

        /// <summary>
        /// Explicit accessors over a private delegate; raising goes through _onDriverChange, which
        /// is null until someone subscribes.
        /// </summary>
        public event EventHandler<DriverBreakEventArgs> OnDriverChange
        {
            add {_onDriverChange+=value;}
            remove { _onDriverChange-=value; }
        }

        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }
        #endregion

        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
        }

        private void OnSegmentWorkStateValueChanged(object sender, EventArgs e)
        {
        }

        public event System.EventHandler CardItemUpdated
        {
            add
            {
            }
            remove
            {
            }
        }

        #region ICardItem implementation

        public UIView CardView
        {
            get { return View; }
        }

        #endregion

        #pragma warning disable 169
        static readonly string ErrorStr;
        #region Method
        public override void ViewDidAppear(bool animated)
        {
        }
        /// <summary>
        /// Updates the duration.
        /// </summary>

        public void UpdateDuration()
        {
        }

        /// <summary>
        /// Resets the card.
        /// </summary>
        public void ResetCard()
        {
        }

        /// <summary>
        /// Updates the selected.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void UpdateSelected(Driver.DriverActivity activity)
        {
        }

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }

        #endregion
        #pragma warning restore 169
    }
}
