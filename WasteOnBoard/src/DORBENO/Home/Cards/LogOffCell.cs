/*
 * Shows a log-off button as a table card and runs the log-off flow when it is tapped. The tap
 * reads the shared session's odometer and calls StartLogOff, which builds a controller that leads
 * through the vehicle inspection (VIRController) and a checklist (LoginChecklistController) to
 * DorbenoLogOff. DorbenoLogOff awaits DORBENOMachine.LogoffAsync and then logs the session out of
 * the settings. Each controller is passed outward through ShowLogOff, so the owner must assign
 * that delegate before the button can be used.
 */
using System;
using System.Threading;

using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;
using BigTed;

namespace WasteOnBoard.DORBENO.Home.Cards
{
	[Register ("LogOffCell")]
    public class LogOffCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString("LogOffCell");
        public static readonly UINib Nib;

        private const string AlertJobsLeft = "Jobs Left";
        private const string ViewName = "LogoffCell";
        private const string ActionEndRoute = "End route";
        private const float DefaultPopupHeight = 220;
        
        public Action Backpress;
        /// <summary>
        /// StartLogOff and PerformLastCheck invoke this without a null check; the home controller
        /// assigns it in ViewDidLoad.
        /// </summary>
        public Action<UIViewController> ShowLogOff;

        static LogOffCell()
        {
            // Both branches of the idiom test name the same nib, so phones and tablets load one
            // layout.
            Nib = UINib.FromName(UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? "LogOffCell" : "LogOffCell", NSBundle.MainBundle);
        }

        public LogOffCell(IntPtr handle) : base(handle)
        {
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }
        
        public Session Session { set; private get; }

        [Outlet]
        UIButton btnLogOff { get; set; }
        [Outlet]
        UIImageView imgLogOff { get; set; }

        public override void AwakeFromNib()
        {
            // Outlets are connected only once the nib has been loaded, so the button handler
            // cannot be attached in the constructor, where btnLogOff would still be null.
            base.AwakeFromNib();		btnLogOff.TouchUpInside += HandleBtnLogoffClicked;
        }


        void RemoveProgressBar()
        {
            // The HUD is dismissed only while a shared session exists, and the dismissal runs on
            // the main thread because it touches UIKit.
            if (AppDelegateCommon.SharedInstance == null || AppDelegateCommon.SharedInstance.Session == null)
                return;
            InvokeOnMainThread(()=>BTProgressHUD.Dismiss());
        }

        /// <summary>
        /// virCompleted is passed straight to LogoffAsync. On success the session's checklist flag
        /// is reset and the session is logged out of the settings; on error only the HUD is
        /// dismissed.
        /// </summary>
        void DorbenoLogOff(bool virCompleted)
        {
            Logger.Info("Log Off Handler", "Completed logout controller condition");
            DORBENOMachine.LogoffAsync(virCompleted).HandleAnyError(success => 
                    {
                        Logger.Info("Log Off Handler", "Logged out");

                        // The flag is read and then cleared, so a later log-off starts with it set
                        // to false.
                        bool checklistFinished = AppDelegateCommon.SharedInstance.Session.LogingOutFowChecklist;
                        AppDelegateCommon.SharedInstance.Session.LogingOutFowChecklist = false;
                        
                        //exiting application
                        ApplicationContext.Current.Settings.Logout(AppDelegateCommon.SharedInstance.Session);

                        Logger.Info("Log Off Handler", "exiting sellaLin after Logout");
                        InvokeOnMainThread(()=> 
                        {
                            BTProgressHUD.Dismiss();
                            Thread.Sleep(1000);
                        });

                    }, ()=>InvokeOnMainThread(()=>BTProgressHUD.Dismiss()));
            
            
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void StartLogOff(int odoMeter)
        {
            var session = AppDelegateCommon.SharedInstance.Session;

            // Any HUD still showing is removed so it does not cover the log-off screens.
            if (BTProgressHUD.IsVisible)
                BTProgressHUD.Dismiss();

            try
            {
                session.CurrentOdoMeter = odoMeter;
                UIViewController logOffController;
                // A vehicle with an end odometer gets a controller built with 1 and ends in
                // DorbenoLogOff(true); otherwise it is built with 4 and ends in
                // DorbenoLogOff(false). Both paths pass through PerformLastCheck.
                if(session.VehicleHasEndOdoMeter())
                    logOffController = new MyBaseControllerViewController<int>(1,
                        vir=> PerformLastCheck(true, odo => DorbenoLogOff(true)));                    
                else
                logOffController = new MyBaseControllerViewController<int>(4, 
                            endOdo=> PerformLastCheck(
                            false, odo => DorbenoLogOff(false)));

                ShowLogOff(logOffController);
            }
            catch (Exception e)
            {
                // A failure here is only logged under the view name; the driver sees nothing.
                Logger.Warn(ViewName, e.Message);
            }
        }


        void HandleBtnLogoffClicked(object sender, EventArgs e)
        {
            // The odometer comes from the shared session, so StartLogOff writes the same value
            // back.
            StartLogOff(AppDelegateCommon.SharedInstance.Session.CurrentOdoMeter);
        }

        void ShowLogOffController()
        {
        }

        void PerformLogoff(bool anyFinishedJobs)
        {
            ConfirmAndLogOff(this.Session.CurrentOdoMeter);
        }

        void ConfirmAndLogOff(int odometer)
        {
            // StartLogOff is marshalled to the main thread because it presents controllers.
            InvokeOnMainThread(() => StartLogOff(odometer));
        }

        /// <summary>
        /// The VIRController callback stores the odometer it reports and then shows a checklist
        /// whose second callback, onValid, completes the log-off. ContinueLogoutWithVIR(this)
        /// starts the sequence from this cell.
        /// </summary>
        void PerformLastCheck(bool anyFinishedJobs, Action<int> onValid)
        {
            new VIRController(AppDelegateCommon.SharedInstance.Session.Jobs, odometer =>
              {
                  AppDelegateCommon.SharedInstance.Session.CurrentOdoMeter = odometer;

                  var checklist = new LoginChecklistController(vir => { }, onValid);
                  ShowLogOff(checklist);
              }).ContinueLogoutWithVIR(this);
        }

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and then nulled, and the null checks let this run more than
            // once.
            if (btnLogOff != null)
            {
                btnLogOff.Dispose();
                btnLogOff = null;
            }

            if (imgLogOff != null)
            {
                imgLogOff.Dispose();
                imgLogOff = null;
            }
        }
    }
}
