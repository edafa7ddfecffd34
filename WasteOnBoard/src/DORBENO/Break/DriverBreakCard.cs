/*
 * Shows one team driver's card: their name, how long their current break has lasted as hour,
 * minute and second labels, and a two-segment control for working or on break. Moving the segment
 * writes the new activity onto the driver and raises OnDriverChange, passing the team's home-base
 * flag and the break record the card holds. UpdateDuration looks up the driver's break in the
 * model's register by sequence number. While that break has no end, it measures up to now. The
 * controls exist only after ViewDidLoad, and the update methods skip the drawing until then.
 */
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
        private readonly DriversTeamModel _model;
        /// <summary>
        /// Backs the OnDriverChange event's custom accessors; the segment handler invokes it
        /// directly.
        /// </summary>
        private EventHandler<DriverBreakEventArgs> _onDriverChange;
        /// <summary>
        /// Format string that pads to at least two digits: 5 prints as "05", while 123 prints in
        /// full.
        /// </summary>
        private const string DefaultTime = "00";

        /// <summary>
        /// Builds the card through the two-argument constructor first, then subscribes the given
        /// handler.
        /// </summary>
        public DriverBreakCard(Driver driver, DriversTeamModel model, EventHandler<DriverBreakEventArgs> onCurrentDriverChange)
            : this(driver, model)
        {
            OnDriverChange += onCurrentDriverChange;
        }

        /// <summary>
        /// The card of one driver of the team, whose break it shows from the team's register.
        /// </summary>
        public DriverBreakCard(Driver driver, DriversTeamModel model)
        {
            _driver = driver;
            _model = model;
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
        /// Explicit accessors store subscribers in _onDriverChange, which
        /// OnSegmentWorkStateValueChanged calls directly.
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
        /// <summary>
        /// The driver, the break's duration (hours, minutes, seconds) and the choice of working or a
        /// break.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // A height of 110 fits the name row at y 5, the time row at y 40 and the segment at y
            // 75, each 30 high.
            View.Frame = new CoreGraphics.CGRect(0, 0, DimCardWidth, 110);
            lblDriverNumber = new UILabel(new CoreGraphics.CGRect(10, 5, DimCardWidth - 20, 30)) { Text = _driver.DisplayName };
            lblHour = new UILabel(new CoreGraphics.CGRect(10, 40, 30, 30));
            lblMin = new UILabel(new CoreGraphics.CGRect(45, 40, 30, 30));
            lblSec = new UILabel(new CoreGraphics.CGRect(80, 40, 30, 30));
            // The driver's number in the identifier tells the segments of different drivers' cards
            // apart.
            segmentWorkState = new UISegmentedControl(new CoreGraphics.CGRect(10, 75, DimCardWidth - 20, 30)) { AccessibilityIdentifier = "Break " + _driver.Number };
            // Segment 0 means working and segment 1 means break; the handler and UpdateSelected
            // rely on these same indexes.
            segmentWorkState.InsertSegment(Driver.DriverActivity.Working.ToString(), 0, false);
            segmentWorkState.InsertSegment("Break", 1, false);
            segmentWorkState.ValueChanged += OnSegmentWorkStateValueChanged;
            View.AddSubviews(lblDriverNumber, lblHour, lblMin, lblSec, segmentWorkState);
            // The segment starts from the driver's stored activity, before the duration is filled
            // in.
            UpdateSelected(_driver.CurrentActivity);
            UpdateDuration();
        }

        /// <summary>
        /// The driver is chosen for a break, or to work again; the break starts or ends when the
        /// team's breaks are registered.
        /// </summary>
        private void OnSegmentWorkStateValueChanged(object sender, EventArgs e)
        {
            // Index 1 sets InBreak and any other index, including -1 for no selection, sets
            // Working.
            _driver.CurrentActivity = segmentWorkState.SelectedSegment == 1 ? Driver.DriverActivity.InBreak : Driver.DriverActivity.Working;
            // The event carries BreakResult as it stood after the last UpdateDuration, so it is
            // the register's break from before this change.
            if (_onDriverChange != null)
                _onDriverChange(this, new DriverBreakEventArgs(_driver, _model.CurrentBreakIsAtHomeBase) { DriverBreak = BreakResult });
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
        /// <summary>
        /// The duration is recalculated on each appearance, so an open break shows the time elapsed
        /// up to that moment.
        /// </summary>
        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            UpdateDuration();
        }
        /// <summary>
        /// Updates the duration.
        /// </summary>

        public void UpdateDuration()
        {
            DriverBreak driverBreak;
            // When the register has no entry for this sequence number, BreakResult keeps whatever
            // value it already held.
            if (_model.DriverBreaksRegister.TryGetValue(_driver.DriverSequenceNumber, out driverBreak))
                BreakResult = driverBreak;
            // Example: Start 10:00:00 with no End, and now 11:02:05, gives 1:02:05. With no break
            // record, the duration is zero.
            var duration = BreakResult == null ? TimeSpan.Zero : (BreakResult.End ?? DateTime.Now) - BreakResult.Start;
            // Before ViewDidLoad the labels are null, but BreakResult has still been refreshed
            // above.
            if (lblHour == null)
                return;
            // TotalHours is truncated, so a break of 26 h 3 m shows "26"; Minutes and Seconds are
            // the 0–59 parts of the duration.
            lblHour.Text = ((int)duration.TotalHours).ToString(DefaultTime);
            lblMin.Text = duration.Minutes.ToString(DefaultTime);
            lblSec.Text = duration.Seconds.ToString(DefaultTime);
        }

        /// <summary>
        /// Resets the card.
        /// </summary>
        public void ResetCard()
        {
            // UpdateDuration below can fill BreakResult again if the register still holds an entry
            // for this driver.
            BreakResult = null;
            // This moves only the segment; the driver's CurrentActivity is left as it was.
            UpdateSelected(Driver.DriverActivity.Working);
            UpdateDuration();
        }

        /// <summary>
        /// Updates the selected.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void UpdateSelected(Driver.DriverActivity activity)
        {
            // Before ViewDidLoad the call is ignored; ViewDidLoad later sets the segment from the
            // driver's activity.
            if (segmentWorkState != null)
                segmentWorkState.SelectedSegment = activity == Driver.DriverActivity.InBreak ? 1 : 0;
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
