/*
 * Shows the day's site counts and three running totals on a table card, with a portion progress
 * bar. UpdateView fills the site labels from Session.Statistics.Jobs. It then either copies the
 * totals from AdditionalStatsInformation or starts a 60-second repeating timer that fetches
 * figures through ProcessExtensions.GetStats. StartUpdateMileage and EndUpdateMileage share
 * _syncroot so that at most one timer is created through them, and the refresh continues until
 * EndUpdateMileage destroys the timer.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.Summary;

namespace WasteOnBoard.DORBENO.Home.Cards.Stats
{
	[Register ("SingleStatsCell")]
    public class SingleStatsCell : UITableViewCell
    {
        /// <summary>
        /// The key matches the nib name "StatsCell" rather than the class name.
        /// </summary>
        public static readonly NSString Key = new NSString("StatsCell");
        public static readonly UINib Nib;

        private const double MileageRefreshIntervalInSecondes= 60.0;
        /// <summary>
        /// Guards the check-then-create of _timer in StartUpdateMileage against the teardown in
        /// EndUpdateMileage.
        /// </summary>
        private readonly object _syncroot;

        /// <summary>
        /// Created lazily in UpdateView, the first time real statistics are shown.
        /// </summary>
        private PortionProgressBarView _progressbar;
        private NSTimer _timer;

        public SingleStatsCell(IntPtr handle) : base(handle)
        {
            SelectionStyle = UITableViewCellSelectionStyle.None;
            _syncroot = new object();
        }

        static SingleStatsCell()
        {
            Nib = UINib.FromName("StatsCell", NSBundle.MainBundle);
        }

        public Session Session { set; private get; }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();    
            // Fetching starts as soon as the cell is loaded, usually before Session is assigned;
            // in that case the placeholder shows instead.
            this.StartUpdateMileage();        
        }

        public void StartUpdateMileage()
        {
            lock (_syncroot)
            {
                // The refresh runs on every call, even when a timer already exists, so each call
                // forces an immediate update; the timer itself is created at most once.
                UpdateMileageOnScreen();
                
                if(_timer!=null)
                    return;

                this.CreateMileageTimer();
            }
        }

        public void EndUpdateMileage()
        {
            lock (_syncroot)
            {
                DestroyTimer();    
            }
        }

        private void UpdateMileageOnScreen()
        {
            // Without a session or its jobs, the spinner stops, the placeholder is shown and
            // nothing is fetched.
            if(Session==null || Session.Jobs==null)
            {
                this.activityLoading.StopAnimating();
                this.labPlaceHolder.Hidden = false;
                return;
            }

            this.labPlaceHolder.Hidden = true;
            activityLoading.StartAnimating();
            activityLoading.Hidden = false;

            // The callback writes response.Mileage into labTotalWeightTipped, the same label that
            // shows weight when the additional statistics are visible. The progress bar is redrawn
            // with no arguments here.
            ProcessExtensions.GetStats(ApplicationContext.Current).HandleAnyError(response =>
                {
                    if(this._progressbar!=null)
                        this._progressbar.Draw();
                    labTotalWeightTipped.Text = response.Mileage;
                    labTotalFuelStops.Text = string.Format("{0}",response.FuelStops);
                    labTotalTipVisits.Text = string.Format("{0}", response.TipVisits);
                    activityLoading.Hidden = true;
                    activityLoading.StopAnimating();
                });
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(    "Microsoft.Maintainability",    "CA1506:AvoidExcessiveClassCoupling")]
        public void UpdateView()
        {
            // If any link in the chain is missing, every figure is reset to its zero text and the
            // progress bar is left untouched.
            if (Session == null || Session.Statistics == null || Session.Statistics.Jobs == null)
            {
                labSiteCompleted.Text = "0 of 0";
                labSiteFailed.Text = "0 of 0";
                labSitePending.Text = "0 of 0";
                labSiteScheduled.Text = "0 of 0";

                labTotalWeightTipped.Text = "00.00 T";
                labTotalFuelStops.Text = "0";
                labTotalTipVisits.Text = "0";
                return;
            }

            if (_progressbar == null)
                _progressbar = new PortionProgressBarView(ContentView);// Progress bar; Didn't use cell.addsubview in the cell.awakefromnid, 
            // so this was done the place where being used, which the cell is actually showing the values!


            var day                 = Session.Statistics.Jobs;

            var numOfSitesCompleted = day.CompletedCount;
            // Pending is scheduled minus completed, with failed sites not subtracted. For example,
            // 12 scheduled, 5 completed and 2 failed give 7 pending, shown as "5 of 12", "2 of 12"
            // and "7 of 12".
            var numOfSitesPending   = day.ScheduledCount - numOfSitesCompleted;

            labSiteCompleted.Text   = numOfSitesCompleted + " of " + day.ScheduledCount;
            labSiteFailed.Text      = day.FailedCount + " of " + day.ScheduledCount;
            labSitePending.Text     = numOfSitesPending + " of " + day.ScheduledCount;
            labSiteScheduled.Text   = day.CompletedCount + " of " + day.ScheduledCount;

            // AdditionalStatsInformation is dereferenced without a check and must be non-null by
            // this point.
            if(this.Session.AdditionalStatsInformation.Visible)
            {            
                labTotalWeightTipped.Text = Session.AdditionalStatsInformation.TotalWeightTipped;
                labTotalFuelStops.Text = Session.AdditionalStatsInformation.FuelStops;
                labTotalTipVisits.Text = Session.AdditionalStatsInformation.TipVisits;
            }
            else
            {
                // When the extra figures are hidden, the totals come from the live fetch and its
                // timer instead.
                this.StartUpdateMileage();
            }
            
            // The bar is split into the completed and pending portions computed above.
            _progressbar.Draw(numOfSitesCompleted, numOfSitesPending);
            
            
        }

        [Outlet]
        UIKit.UILabel labSiteCompleted { get; set; }

        [Outlet]
        UIKit.UILabel labSiteFailed { get; set; }

        [Outlet]
        UIKit.UILabel labSitePending { get; set; }

        [Outlet]
        UIKit.UILabel labSiteScheduled { get; set; }

        private void CreateMileageTimer()
        {
            // The timer is scheduled on the current run loop and keeps firing every 60 seconds
            // until it is invalidated.
            _timer = NSTimer.CreateRepeatingScheduledTimer(MileageRefreshIntervalInSecondes, obj => UpdateMileageOnScreen());
        }

        [Outlet]
        UIKit.UILabel labTitlePending { get; set; }

        [Outlet]
        UIKit.UILabel labTotalFuelStops { get; set; }

        [Outlet]
        UIKit.UILabel labTotalFuelStopsTitle { get; set; }

        [Outlet]
        UIKit.UILabel labTotalTipVisits { get; set; }

        [Outlet]
        UIKit.UILabel labTotalTipVisitTitle { get; set; }

        [Outlet]
        UIKit.UILabel labTotalWeightTipped { get; set; }

        [Outlet]
        UIKit.UILabel labTotalWeightTippedTitle { get; set; }

        [Outlet]
        UIKit.UIActivityIndicatorView activityLoading { get; set; }

        [Outlet]
        UIKit.UIButton btnStatisDetail { get; set; }

        [Outlet]
        UIKit.UILabel labPlaceHolder { get; set; }

        /// <summary>
        /// Invalidate removes the timer from its run loop, Dispose releases the native object, and
        /// nulling the field lets StartUpdateMileage create a fresh timer later.
        /// </summary>
        private void DestroyTimer()
        {
            if (_timer != null)
            {
                _timer.Invalidate();
                _timer.Dispose();
                _timer = null;
            }
        }

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and nulled, and the null checks make repeated calls
            // harmless.
            if (activityLoading != null)
            {
                activityLoading.Dispose();
                activityLoading = null;
            }

            if (btnStatisDetail != null)
            {
                btnStatisDetail.Dispose();
                btnStatisDetail = null;
            }

            if (labPlaceHolder != null)
            {
                labPlaceHolder.Dispose();
                labPlaceHolder = null;
            }

            if (labSiteCompleted != null)
            {
                labSiteCompleted.Dispose();
                labSiteCompleted = null;
            }

            if (labSiteFailed != null)
            {
                labSiteFailed.Dispose();
                labSiteFailed = null;
            }

            if (labSitePending != null)
            {
                labSitePending.Dispose();
                labSitePending = null;
            }

            if (labSiteScheduled != null)
            {
                labSiteScheduled.Dispose();
                labSiteScheduled = null;
            }

            if (labTitlePending != null)
            {
                labTitlePending.Dispose();
                labTitlePending = null;
            }

            if (labTotalFuelStops != null)
            {
                labTotalFuelStops.Dispose();
                labTotalFuelStops = null;
            }

            if (labTotalFuelStopsTitle != null)
            {
                labTotalFuelStopsTitle.Dispose();
                labTotalFuelStopsTitle = null;
            }

            if (labTotalTipVisits != null)
            {
                labTotalTipVisits.Dispose();
                labTotalTipVisits = null;
            }

            if (labTotalTipVisitTitle != null)
            {
                labTotalTipVisitTitle.Dispose();
                labTotalTipVisitTitle = null;
            }

            if (labTotalWeightTipped != null)
            {
                labTotalWeightTipped.Dispose();
                labTotalWeightTipped = null;
            }

            if (labTotalWeightTippedTitle != null)
            {
                labTotalWeightTippedTitle.Dispose();
                labTotalWeightTippedTitle = null;
            }
        }
    }
}
