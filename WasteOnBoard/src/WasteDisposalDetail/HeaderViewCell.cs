/*
 * A header cell for one waste disposal that picks disposal at the home base or an external one,
 * and starts or ends the disposal. It turns the segmented control and the start/complete button
 * into events for its owner, choosing the event by the route's current state. UpdateView shows
 * either the type selector or the location label, depending on Information's disposal type.
 * AwakeFromNib and the handlers read Information without a null check.
 */
namespace WasteOnBoard.WasteDisposalDetail
{
    using System;
    using Foundation;
    using UIKit;
    using Dalvaria.WasteOnBoard.Model;
    using Dalvaria.WasteOnBoard.Util;
    using Dalvaria.WasteOnBoard.UILib.MyCardView;
    using Dalvaria.WasteOnBoard.Model.WasteDisposal;


    [Register("HeaderViewCell")]
    public class HeaderViewCell : UITableViewCell, IUpdatableView
    {
        public static readonly NSString Key = new NSString("HeaderViewCell");
        public static readonly UINib Nib;

        static HeaderViewCell()
        {
            Nib = UINib.FromName("HeaderViewCell", NSBundle.MainBundle);
        }

        public HeaderViewCell(IntPtr handle) : base(handle)
        {

        }

        public Session Session { private get; set; }

        public WasteDisposalInformation Information { private get; set; }

        public event EventHandler<WasteDisposalTypeChangedEventArgs> WasteDisposalTypeChanged;

        public event EventHandler<WasteDisposalAtHomeBaseChangedEventArgs> WasteDisposalAtHomeBaseChanged;

        public event EventHandler WasteDisposalStartClicked;

        public event EventHandler WasteDisposalEndClicked;

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // init segment type
            int type = (int)Information.WasteDisposalType;
            // A stored type of 1 selects segment 0 and any other type selects segment 1, matching
            // the handler below, which maps segment 0 to Homebase.
            segmentWasteDisposalType.SelectedSegment = 1 == type ? 0 : 1;
            segmentWasteDisposalType.ValueChanged += SegmentWasteDisposalTypeValueChanged;

            // init start and end buttons
            btnStartComplete.TouchUpInside += BtnStartCompleteTouchUpInside;
        }

        private void SegmentWasteDisposalTypeValueChanged(object sender, EventArgs e)
        {
            var wasteType = 0 == segmentWasteDisposalType.SelectedSegment ? WasteDisposalType.Homebase : WasteDisposalType.External;

            // With no subscriber, nothing is computed or raised.
            if (WasteDisposalTypeChanged != null)
            {
                // The location id defaults to 1 when Information has no home base location;
                // otherwise its value is passed on.
                int hasLocationType = 1;
                if (Information.WasteDisposalLocationAtHomeBaseId != null)
                    hasLocationType = (int)Information.WasteDisposalLocationAtHomeBaseId;
                WasteDisposalTypeChanged(this, new WasteDisposalTypeChangedEventArgs(wasteType, hasLocationType));
            }
        }

        private void BtnStartCompleteTouchUpInside(object sender, EventArgs e)
        {
            // get management state
            var managementState = Information.Route.CurrentState;
            switch(managementState)
            {
                case Route.RouteState.NotStarted: 
                {                    
                    // When NotStarted, the view is refreshed only after a subscriber handles the
                    // start event; with no subscriber the tap does nothing. Finished routes ignore
                    // the tap.
                    if (WasteDisposalStartClicked != null)
                    {
                        WasteDisposalStartClicked(this, EventArgs.Empty);
                        UpdateView();
                    }
                    break;
                }
                case Route.RouteState.Started: 
                {
                    if (WasteDisposalEndClicked != null)
                    {
                        WasteDisposalEndClicked(this, EventArgs.Empty);
                    }
                    break;
                }
                case Route.RouteState.Finished:
                    break;
            }
        }

        public void UpdateView()
        {
            InvokeOnMainThread(() => UpdateSegment());
        }

        private void UpdateSegment()
        {
            // If any piece is missing, the update is skipped and the current visibility stays as
            // it was.
            if (Information == null || Information.Route == null || Information.WasteDisposalType == null)
                return;

            // update segment type
            int showDuringRoute = 2;

            // WasteDisposalType is null if there where no waste associated with the route
            int wasteDisposalType = (int)Information.WasteDisposalType;

            // Only type 2 shows the type label and selector and hides the location; type 1, for
            // example, hides both and shows the location label.
            ShowHideTypeOrLocation(showDuringRoute == wasteDisposalType);
        }

        private void ShowHideTypeOrLocation(bool typeIsVisible)
        {
            if (typeIsVisible)
            {
                lblWasteDisposalLocation.Hidden = true;
                lblWasteDisposalType.Hidden = false;
                segmentWasteDisposalType.Hidden = false;  
            }
            else
            {
                lblWasteDisposalLocation.Hidden = false;
                segmentWasteDisposalType.Hidden = true;                
                lblWasteDisposalType.Hidden = true;
            }
        }

        /// <summary>
        /// This method enables the start button only if the assignment is stopped.
        /// </summary>
        internal void EnableStartButton()
        {
            // Without Information, the button's state is left unchanged.
            if (Information == null) return;
            // Interaction turns off only when the route is NotStarted and not IsFinished; a
            // Started or Finished route, or a NotStarted one marked finished, turns it on.
            var managementState = Information.Route.CurrentState;

            // enable start/finish waste disposal button baset on the management state
            btnStartComplete.UserInteractionEnabled = !(
                managementState == Route.RouteState.NotStarted && !Information.Route.IsFinished);
        }

        #region Outlets

        [Outlet]
        UIButton btnStartComplete { get; set; }

        [Outlet]
        UILabel lblDisposalType { get; set; }

        [Outlet]
        UILabel lblEndTime { get; set; }

        [Outlet]
        UILabel lblStartTime { get; set; }

        [Outlet]
        UILabel lblWasteDisposalLocation { get; set; }

        [Outlet]
        UILabel lblWasteDisposalType { get; set; }

        [Outlet]
        UISegmentedControl segmentWasteDisposalType { get; set; }

        #endregion

        void ReleaseDesignerOutlets()
        {

        }
    }
}
