/*
 * Runs the log-on screen. Construction loads the login values saved on this device, ViewDidLoad
 * fills the form from them and wires the buttons and the maintenance checklist, and the checklist
 * state decides whether the login button is enabled. startLogin checks the form, copies the typed
 * values into CurrentSetting, then either blocks on a forced update or builds an HTTP-backed
 * Session and starts its log-on. Events from that session come back through
 * HandleM_sessionStatusUpdated, the route picker (which holds the session's thread until the
 * driver chooses) and HandleAppUpgradeRequired. Standalone mode and crash recovery build or find a
 * session another way and hand it to AppDelegateCommon; exitApp saves the login values before the
 * terminate hook runs.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using Foundation;
using UIKit;
using CultureInfo = System.Globalization.CultureInfo;
using Model = Dalvaria.WasteOnBoard.Model;
using DataAccess = Dalvaria.WasteOnBoard.DataAccess;
using UILib = Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.CustomChecklist;
using Dalvaria.WasteOnBoard.Model.Checklist;
using System.Collections.Generic;
namespace WasteOnBoard
{
    /// <summary>
    /// Registered with the Objective-C runtime under the name LoginView, so a storyboard or NIB can
    /// create this controller by that name.
    /// </summary>
    [Foundation.Register ("LoginView")]
    public class LoginView : UIKit.UIViewController
    {
        #region Constants
        private const string ViewName = "Login";
        private const string AlertRecover = "Recovery Login";
        /// <summary>
        /// Title of the update button: {0} is the running version and {1} the one found, so a
        /// running version A and a found version B read "Update(A to B)".
        /// </summary>
        private const string ActionUpdateToNewVersion = "Update({0} to {1})";
        private const string ActionFirstLogin = "Version({0})";
        #endregion
        #region Private Variable Storage
        // Variables
		bool m_sendVersion;
		/// <summary>
		/// Set only by CompleteUpdateCheck, and true only when a different version was found and
		/// the result forces the update; startLogin then shows the mandatory update alert in place
		/// of logging on.
		/// </summary>
		bool m_forceUpdate = false;
		/// <summary>
		/// The download link from the last update result; while it is null, the update button does
		/// nothing.
		/// </summary>
		string m_updateUrl = null;
        
        UIAlertView _resumeAlert = null;
        #endregion
        #region Properties
        /// <summary>
        /// Format for the iOS version label, filled in by ReloadAppSettings.
        /// </summary>
        public const string IosVersion = "iOS ({0})";
        #endregion

        #region Constructors

        // The main constructor is used when creating the controller from code
        public LoginView (IntPtr handle) : base (handle)
        {
            // Each constructor ends in Initialize, so the saved login values are loaded before
            // ViewDidLoad reads them through CurrentSetting.
            Initialize ();
        }
        // The constructor used when creating the view from the NIB file
        [Foundation.Export("initWithCoder:")]
        public LoginView (Foundation.NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        // This helps us detect forgetten constructors ;-)
        public LoginView () : base ()
        {
        	
            Initialize ();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The values of the last log-on on this device fill the form; a session this form brings
        /// back (a crashed one recovered) is handed to the app.
        /// </summary>
        private void Initialize () {
            // If the file is missing or cannot be read, m_loginInfo stays null and CurrentSetting
            // later builds an empty one for this device.
            LoadPreviousLoginInfo ();
            // RestoreCrashedSession raises SessionChanged; the app gets whatever Session holds
            // then, which is null when no crashed or unfinished session was found.
            SessionChanged += (sender, e) => AppDelegateCommon.SharedInstance.Session = Session;
        }

        public override void ViewDidLoad () {
            base.ViewDidLoad ();

            this.imgTitle.Image = UIImage.FromBundle ("Login/Sellalin_Login.png");
            // CurrentSetting creates an empty entry for this device when none was saved, so these
            // lines never read from a null object.
            this.driverId.Text = CurrentSetting.DriverId;
            this.driverPin.Text = CurrentSetting.PinNumber;
            this.truckNum.Text = CurrentSetting.TruckNo;
            // A saved run date is shown if there is one, otherwise today, written as short
            // weekday, day, short month name and year.
            this.textRunDate.Text = (CurrentSetting.EventDate ?? DateTime.Today).ToString("ddd d MMM yyyy");
            this.versionNum.Text = Model.Device.AppVersion + "";
            this.regoNum.Text = Dalvaria.WasteOnBoard.Util.CommonUtilSettings.Default.deviceId;
            // The check is required only when the device's feature list exists and contains
            // ShowMaintenance; a null list means no check is required.
            this.m_maintenanceCheckRequired = Model.Device.Features != null && Model.Device.Features.Contains (Model.Feature.ShowMaintenance);
			this.viewLogin.AddSubviews(textRunDate, truckNum, statusMessage, summary, versionNum);
            // Order matters: InitChecklistPanel creates m_tableViewSource, and InitChecklistItems
            // then sets its groups, so swapping these two calls fails on a null source.
            InitChecklistPanel ();
            InitChecklistItems ();
            CreateLicenseSession ();
            // The observer receives the text-change notification of every text field while it is
            // registered, not only the run date field; TextChangedEvent handles each one.
            NSNotificationCenter.DefaultCenter.AddObserver (new NSString ("UITextFieldTextDidChangeNotification"), TextChangedEvent);
            m_runDateDelegate = new DateTimeTextFieldDelegate (this.textRunDate);
            this.textRunDate.Delegate = this.m_runDateDelegate;
            // With no clear button the run date field cannot be emptied that way.
            this.textRunDate.ClearButtonMode = UITextFieldViewMode.Never;
            
            this.m_restoreSessionWorker = new BackgroundWorker ();
            this.m_restoreSessionWorker.WorkerReportsProgress = true;
			
            this.btnRecoverData.Hidden = true;
            this.btnRecoverData.TouchUpInside += HandleTouchUpInsideBtnRecoverData;
            // Stays hidden until CompleteUpdateCheck finds a version other than the running one.
            this.btnUpdate.Hidden = true;
            this.btnUpdate.TouchUpInside += HandleTouchUpInsideBtnUpdate;
            this.btnStandaloneMode.TouchUpInside += HandleBtnStandaloneModeTouchUpInside;
            this.btnStandaloneSettings.TouchUpInside += HandleBtnStandaloneSettingsTouchUpInside;
            // Labels and segment titles are set first; then the two handlers, called with null
            // arguments, turn the segment's starting selection into m_maintenanceCheck, the red
            // highlight and the login button's enabled state.
            this.ReloadAppSettings ();
            this.HandleSegMaintCheckedhandleValueChanged (null, null);
            this.HandleMaintenanceCheckhandleTouchUpInside (null, null);
        }

        /// <summary>
        /// This observer is registered for every UITextField text change and casts the
        /// notification object to UITextField. If the sender is any other type, the cast throws.
        /// </summary>
        void TextChangedEvent (NSNotification notification)
        {
            UITextField cb = (UITextField)notification.Object;
            DateTime dt;
            // The pattern is full weekday, full month name, day, year and 12-hour time with AM or
            // PM, read with the current culture. Only text that matches it exactly is rewritten,
            // into the run date field, as short weekday, day, short month, year and 24-hour time;
            // any other text is left alone.
            if (DateTime.TryParseExact (cb.Text.Trim (), "dddd MMMM d yyyy h:mm tt", null, System.Globalization.DateTimeStyles.None, out dt)) {
                this.textRunDate.Text = dt.ToString ("ddd d MMM yyyy HH:mm");
            }
        }

        /// <summary>
        /// Opens where the new version is downloaded.
        /// </summary>
        private void HandleTouchUpInsideBtnUpdate (object sender, EventArgs e) {
            // Shows nothing when no link is known; the button is normally hidden then as well.
            if (this.m_updateUrl != null)
                UIApplication.SharedApplication.OpenUrl (new NSUrl (this.m_updateUrl));
        }

        private void HandleTouchUpInsideBtnResume(object sender, EventArgs e) {
        }

        /// <summary>
        /// The maintenance check list: its button opens the panel, which shows only when the check
        /// is required; ticking every item, or answering Yes, marks the maintenance as checked.
        /// </summary>
        void InitChecklistPanel () {
            // The checklist panel starts hidden; btnChecklist swaps it in for the form and the
            // status area, and btnCloseStatus swaps them back.
            this.viewChecklist.Hidden = true;
            this.btnChecklist.Hidden = !this.m_maintenanceCheckRequired;
            this.btnChecklist.TouchUpInside += HandleTouchUpInsideBtnChecklist;
            this.btnCloseStatus.TouchUpInside += (sender, e) => {
                this.viewContent.Hidden = false;
                this.viewChecklist.Hidden = true;
                this.viewStatus.Hidden = false;
            };
            this.segMaintChecked.ValueChanged += HandleSegMaintCheckedhandleValueChanged;
            this.m_tableViewSource = new CustomerTableViewSource (this, false);
            this.m_tableViewSource.CheckStatusChanged = item => {
                // TrueForAll over an empty list is true, so with no checklist groups any status
                // change counts as everything done and selects Yes.
                var allDone = this.m_testingChecklist.TrueForAll (g => g.UncheckedCount == 0);
                this.labMaintenanceCheckPerformed.Hidden = !allDone;
                // Segment 0 is Yes; -1 selects no segment. The handler call that follows makes
                // m_maintenanceCheck, the highlight and the login button follow the new selection.
                this.segMaintChecked.SelectedSegment = allDone ? 0 : -1;
                this.HandleSegMaintCheckedhandleValueChanged (null, null);
            };
            this.tableChecklist.Source = this.m_tableViewSource;
        }

        /// <summary>
        /// The start-of-run checks the back office gave the last session on this device.
        /// </summary>
        void InitChecklistItems () {
            // Each step may be null: no info list, no items or no item with a session all end in
            // null, and an empty checklist is used. FindLast takes the last item in list order
            // that has a session.
            var last = DataAccess.SessionManager.Instance.SessionInfoList?.InfoItems?.FindLast (i => i.Session != null)?.Session;
            this.m_testingChecklist = last?.StartRunChecklist ?? new List<CheckItemGroup> ();
            // The table source gets the same list that the CheckStatusChanged callback tests, so
            // ticks made in the table are what the all-done test sees.
            this.m_tableViewSource.CheckItemGroups = this.m_testingChecklist;
        }

        /// <summary>
        /// Brings back the session kept on the device that did not end with its log off.
        /// </summary>
        void HandleTouchUpInsideBtnRecoverData (object sender, EventArgs args) {
            // RestoreCrashedSession is async void, so this returns at once and the search runs in
            // the background.
            RestoreCrashedSession ();
        }

        /// <summary>
        /// The saved session is gone, so the button that recovers it is hidden.
        /// </summary>
        public void DisableRecover () {
            this.btnRecoverData.Hidden = true;
        }

        void HandleTouchUpInsideBtnChecklist (object sender, EventArgs args) {
            // Only one of the form and the checklist is visible at a time; the status area is
            // hidden along with the form.
            this.viewContent.Hidden = true;
            this.viewChecklist.Hidden = false;
            this.viewStatus.Hidden = true;
        }

        void SetupTextField (UITextField tf)
        {
            // White two-point border with rounded corners; the clear button shows only while the
            // field is being edited.
            tf.Layer.BorderWidth = 2.0f;
            tf.Layer.BorderColor = UIColor.White.CGColor;
            tf.Layer.CornerRadius = 5;
            tf.ClearButtonMode = UITextFieldViewMode.WhileEditing;
        }

        /// <summary>
        /// Yes (the first segment) means the maintenance was checked.
        /// </summary>
        void HandleSegMaintCheckedhandleValueChanged(object sender, EventArgs e){
            // Both No (segment 1) and no selection (-1) count as not checked.
            this.m_maintenanceCheck = this.segMaintChecked.SelectedSegment == 0;
            // Re-runs the highlight, which in turn updates the login button.
            this.HandleMaintenanceCheckhandleTouchUpInside (null, null);
        }

        void HandleBtnFeedbackhandleTouchUpInside(object sender, EventArgs e){
        }

        public override void ViewDidAppear(bool animated){
            base.ViewDidAppear (animated);
            
            // The check runs again each time the screen appears, so the update button can show or
            // hide again.
            this.CheckForUpdates ();
        
        }

        /// <summary>
        /// The app's licence session, unless one was given: its refusal shows in the status line (the
        /// app stops a log-on it refuses).
        /// </summary>
        void CreateLicenseSession () {
            // A session given through the LicenseSession setter is kept; only without one is the
            // app's shared licence session used.
            if (m_licenseSession == null)
                m_licenseSession = AppDelegateCommon.SharedInstance.LicenseSession;
            // With no licence session there is nothing to listen to, and log-on failures from
            // licensing never show here.
            if (m_licenseSession == null)
                return;
            // Each call adds a handler to the session held at that time. The failure may be raised
            // off the main thread, so the status line and the event are moved onto it.
            m_licenseSession.LicenseVerificationFailed += (sender, e) => InvokeOnMainThread (() => {
                ShowStatusMessage (false, e.Message, true);
                LicenseSessionChanged?.Invoke (m_licenseSession, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Asks the update check feature, when the app has it, for the newest version; off the main
        /// thread, as it may ask the server.
        /// </summary>
        void CheckForUpdates () {
            // Without the feature, a result carrying the running version and no link is passed on,
            // so CompleteUpdateCheck finds nothing newer, hides the button and clears the forced
            // flag.
            if (!Model.Device.Features.Contains (Model.Feature.UpdateCheck)) {
                CompleteUpdateCheck (new Model.Features.UpdateCheckResult (Model.Device.AppVersion, null));
                return;
            }
            // The feature list is indexed by the feature value and cast to the update check
            // feature to reach GetLatestVersion.
            var feature = (Model.Features.UpdateCheckFeature)Model.Device.Features [Model.Feature.UpdateCheck];
            // GetLatestVersion runs on a pool thread; CompleteUpdateCheck moves its own work back
            // to the main thread.
            System.Threading.Tasks.Task.Run (() => CompleteUpdateCheck (feature.GetLatestVersion ()));
        }

        /// <summary>
        /// Another version than the running one shows the update button with both versions; a forced
        /// one stops the log-on (see startLogin).
        /// </summary>
        void CompleteUpdateCheck(Model.Features.UpdateCheckResult result) {
            // Callers reach this from a pool thread (CheckForUpdates) as well as from session
            // events, so all UI and field changes are made on the main thread.
            InvokeOnMainThread (() => {
                // "Newer" only means different under !=, so a result older than the running
                // version also shows the button; a null version never does.
                var newer = result.Version != null && result.Version != Model.Device.AppVersion;
                // Trace: the running version A, a result B with ForceUpdate true makes newer and
                // m_forceUpdate both true; a result A with ForceUpdate true makes both false.
                this.m_forceUpdate = newer && result.ForceUpdate;
                // The link is stored even when the version is the same, in which case the button
                // stays hidden.
                this.m_updateUrl = result.Url;
                this.btnUpdate.Hidden = !newer;
                if (newer)
                    this.btnUpdate.SetTitle (string.Format (ActionUpdateToNewVersion, Model.Device.AppVersion, result.Version), UIControlState.Normal);
            });
        }

        private void Exit () {
            // exitApp with no sender, the same path as the exit button.
            exitApp (null);
        }

        public override void ViewDidDisappear(bool animated){
            base.ViewDidDisappear (animated);
            // From here the standalone button outlet is null, so ReleaseDesignerOutlets finds
            // nothing to dispose for it.
            if (this.btnStandaloneMode != null) {
                this.btnStandaloneMode.Dispose ();   
            }
            this.btnStandaloneMode = null;
        }

        void HandleMaintenanceCheckhandleTouchUpInside (object sender, EventArgs e)
        {
            // Red only when the check is required and Yes is chosen; every other case gets the
            // plain look with no border.
            if (this.m_maintenanceCheckRequired && this.m_maintenanceCheck) {
                this.labMaintenanceChecked.TextColor = UIColor.Red;
                this.segMaintChecked.ClipsToBounds = true;
                this.segMaintChecked.Layer.BorderWidth = 2.0f;
                this.segMaintChecked.Layer.BorderColor = UIColor.Red.CGColor;
                this.segMaintChecked.Layer.CornerRadius = 10;
            } else {
                this.labMaintenanceChecked.TextColor = UIColor.White;
                this.segMaintChecked.ClipsToBounds = false;
                this.segMaintChecked.Layer.BorderWidth = 0;
                this.segMaintChecked.Layer.BorderColor = UIColor.Clear.CGColor;
                this.segMaintChecked.Layer.CornerRadius = 0;
            }
            // Every change of the check, through either handler, ends with the login button state
            // being worked out again.
            this.UpdateLoginButtonStatus ();
        }

        /// <summary>
        /// The log-on waits for the maintenance check where one is required.
        /// </summary>
        void UpdateLoginButtonStatus ()
        {
            // Not required: always enabled. Required: enabled only while Yes is chosen.
            this.loginButton.Enabled = !this.m_maintenanceCheckRequired || this.m_maintenanceCheck;
        }

        UIPopoverController m_popOver;

        /// <summary>
        /// Shows the screen in a popover pointing at the button, in place of the one shown before.
        /// </summary>
        void ShowPopOver (UIView button, UIViewController contentViewController) {
            // One popover at a time: the route picker and the config editor share m_popOver, and
            // their Done, Save and Cancel handlers dismiss whichever popover it holds when they
            // fire.
            if (m_popOver != null)
                m_popOver.Dismiss (true);
            m_popOver = new UIPopoverController (contentViewController);
            // The button's Frame is used as the anchor rectangle within this controller's view.
            m_popOver.PresentFromRect (button.Frame, this.View, UIPopoverArrowDirection.Any, true);
        }

        /// <summary>
        /// Works without a back office: a session of the device's own (kept in its folder under the
        /// sessions), for the saved driver and truck, goes to the app as logged on.
        /// </summary>
        void HandleBtnStandaloneModeTouchUpInside (object senderObj, EventArgs e) {
            // Format "N" gives 32 hex digits without hyphens, used both as the session key and as
            // its folder name, so each press makes a new session folder.
            var key = Guid.NewGuid ().ToString ("N");
            var path = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments), "Sessions", key);
            // CreateDirectory also creates the Sessions folder when it is missing and does nothing
            // if the path exists.
            System.IO.Directory.CreateDirectory (path);
            // The session takes the driver and truck values saved in CurrentSetting; the form is
            // not read here, so values typed but not yet sent are not used.
            Session = new Model.Session (new DataAccess.LocalFile.SessionDal { LocalDataPath = path }, CurrentSetting) { IsStandalone = true, Key = key };
            Session.StatusUpdated += HandleM_sessionStatusUpdated;
            // The app gets the session before its status is set, so the LoginSuccessful branch of
            // the status handler finds it already in place if SetStatus raises StatusUpdated.
            AppDelegateCommon.SharedInstance.Session = Session;
            Session.SetStatus (Model.SessionStatus.LoginSuccessful);
        }

        ConfigEditor.ConfigEditorViewController m_configEditorController;
        UIKit.UINavigationController m_configEditorNavController;
        /// <summary>
        /// Opens the config editor (the session's code lists) in a popover; Save and Cancel close it.
        /// </summary>
        void HandleBtnStandaloneSettingsTouchUpInside (object sender, EventArgs e) {
            // Built and wired only once; later presses show the same editor, so Saved and
            // Cancelled never get duplicate handlers.
            if (m_configEditorController == null) {
                m_configEditorController = new ConfigEditor.ConfigEditorViewController ();
                m_configEditorNavController = new UINavigationController (m_configEditorController);
                m_configEditorController.Saved += (s, a) => m_popOver.Dismiss (true);
                m_configEditorController.Cancelled += (s, a) => m_popOver.Dismiss (true);
            }
            ShowPopOver (this.btnStandaloneSettings, m_configEditorNavController);
        }
        #endregion

        #region Public Fields
        /// <summary>
        /// Set by the standalone, log-on, dashboard and recovery paths; each new session replaces
        /// the old one, whose handlers are not removed here.
        /// </summary>
        public Model.Session Session { private set; get; }

        /// <summary>
        /// Raised on the main thread after a licence check fails, with the licence session as
        /// sender.
        /// </summary>
        public event EventHandler LicenseSessionChanged;
        /// <summary>
        /// Write-only: each new value runs CreateLicenseSession, which subscribes to its failure
        /// event.
        /// </summary>
        public Model.Features.ILicenseSession LicenseSession {
            set {
                m_licenseSession = value;
                CreateLicenseSession ();
            }
        }

        Model.Features.ILicenseSession m_licenseSession;
        #endregion

        #region Private Methods

        /// <summary>
        /// The back office requires a newer version: it must be installed before a log-on.
        /// </summary>
        void HandleAppUpgradeRequired (object sender, Model.Session.AppUpgradeEventArgs e) {
            // The upgrade is marked as forced, but CompleteUpdateCheck applies it only when the
            // required version differs from the running one; the download location becomes the
            // update link.
            CompleteUpdateCheck (new Model.Features.UpdateCheckResult (e.Info.Version, e.Info.DownloadLocation) { ForceUpdate = true });
        }

        /// <summary>
        /// Shared between the session's thread, which waits on the event, and the main thread,
        /// where the picker fills in the choice and sets it.
        /// </summary>
        AutoResetEvent m_routeSelectedEvent;
        Model.Session.MultipleRouteFoundedEventArgs m_routesFound;

        /// <summary>
        /// The session reads the chosen route when this returns, so the driver's choice is waited
        /// for (the session asks off the main thread).
        /// </summary>
        void HandleMSessionMultipleRouteFounded (object sender, Model.Session.MultipleRouteFoundedEventArgs e) {
            // Without routes nothing is shown or waited for, and the session keeps whatever route
            // choice it had.
            if (e.Routes == null || e.Routes.Count == 0)
                return;
            m_routesFound = e;
            // A new unsignalled event for each request, so an earlier Set cannot release this
            // wait.
            m_routeSelectedEvent = new AutoResetEvent (false);
            InvokeOnMainThread (() => ShowMultipleRoutePicker (e.Routes));
            // Blocks the session's calling thread until Done or Cancel sets the event;
            // SelectedRoute is written before that, so the session reads it after this returns.
            m_routeSelectedEvent.WaitOne ();
        }

        /// <summary>
        /// The routes by name in a picker over the login button; Done takes the one picked, Cancel
        /// none (all of them).
        /// </summary>
        void ShowMultipleRoutePicker (List<Model.Route> routes) {        
            // Size of the popover content: 320 by 220 points.
            var picker = new SimplePickerView { PreferredContentSize = new CoreGraphics.CGSize (320f, 220f) };
            // The picker's wheel is an outlet of its view, so the view is loaded before the rows are set.
            picker.View.Hidden = false;
            // The names follow the order of routes, so the picked index maps back to the same
            // route; the first route is selected at the start, and the check above guarantees
            // there is one.
            picker.SetStringItems (routes.ConvertAll (r => r.DisplayName), routes [0].DisplayName);
            picker.Done += (s, a) => {
                // The route is stored before Set, so the waiting session thread sees it when it
                // wakes.
                m_routesFound.SelectedRoute = routes [picker.SelectedStringIndex];
                m_popOver.Dismiss (true);
                m_routeSelectedEvent.Set ();
            };
            // Cancel leaves SelectedRoute as it was and still releases the waiting thread.
            picker.Cancelled += (s, a) => {
                m_popOver.Dismiss (true);
                m_routeSelectedEvent.Set ();
            };
            // Anchored at the login button; showing it dismisses any other popover first.
            ShowPopOver (this.loginButton, new UINavigationController (picker));
        }

        /// <summary>
        /// The log-on's progress in the status line; logged on, the app goes on with the session;
        /// refused, the reason shows in red and the form can be sent again.
        /// </summary>
        void HandleM_sessionStatusUpdated (object sender, Model.StatusChangedEventArgs e) {
            // Status events come from the session's thread, so the whole switch runs on the main
            // thread.
            InvokeOnMainThread (() => {
                switch (e.NewStatus) {
                case Model.SessionStatus.LoginSuccessful:
                // NotYetKnown takes the same path as a successful log-on.
                case Model.SessionStatus.NotYetKnown:
                    ShowStatusMessage (false, Resources.GetString ("LoginViewLoggedOn"), false);
                    // The app goes on with the session logged on (home, job list), as after the other login
                    // screen's log-on: its licence check and session store see it from now on.
                    if (AppDelegateCommon.SharedInstance.Session != Session)
                        AppDelegateCommon.SharedInstance.Session = Session;
                    break;
                case Model.SessionStatus.Rejected:
                case Model.SessionStatus.Expired:
                case Model.SessionStatus.UpdateRequired:
                    // Falls back to the status name when the session gives no message.
                    ShowStatusMessage (false, e.Message ?? e.NewStatus.ToString (), true);
                    // Shows again the maintenance controls that DoLogin hid. The button is enabled
                    // and then UpdateLoginButtonStatus runs, so it ends up enabled only when the
                    // maintenance rule allows it.
                    this.labMaintenanceCheckPerformed.Hidden = false;
                    this.segMaintChecked.Hidden = false;
                    this.labMaintenanceChecked.Hidden = false;
                    this.loginButton.Enabled = true;
                    this.UpdateLoginButtonStatus ();
                    break;
                default:
                    // Any other status shows its message with the spinner running; a status
                    // without a message leaves the status line unchanged.
                    if (!string.IsNullOrEmpty (e.Message))
                        UpdateSessionStatus (e.Message);
                    break;
                }
            });
        }

		private async void RestoreCrashedSession() {
			// The session list is loaded and searched on a pool thread; the method resumes on the
			// context it started on before setting Session and raising the event.
			var lastSession = await System.Threading.Tasks.Task.Run(() => {
				DataAccess.SessionManager.Instance.Load();
				// The last item in list order that crashed or was left unfinished; null when the
				// list, its items or any match is missing.
				return DataAccess.SessionManager.Instance.SessionInfoList?.InfoItems?.FindLast(i => i.IsCrashed || i.IsUnfinished);
			});
			Session = lastSession?.Session;
			// Invoked without a null check; Initialize always subscribes a handler, so the event
			// has one.
			SessionChanged(this, EventArgs.Empty);
		}

		public event EventHandler SessionChanged;

        void CheckCrashedSession () {
        }

        void UpdateSessionStatus (string msg) {
            // A progress message: white text with the spinner running.
            this.ShowStatusMessage (true, msg, false);
        }

        /// <summary>
        /// The status line (red for an error) with the spinner while the work goes on.
        /// </summary>
        void ShowStatusMessage (bool inProgress, string msg, bool isError) {
            this.statusMessage.Text = msg;
            this.statusMessage.TextColor = isError ? UIColor.Red : UIColor.White;
            this.statusMessage.Hidden = false;
            // The spinner is visible and animating only while work is in progress.
            this.statusIcon.Hidden = !inProgress;
            if (inProgress)
                this.statusIcon.StartAnimating ();
            else
                this.statusIcon.StopAnimating ();
        }

        void HideStatusMessage () {
            // Hides both the text and the spinner and stops its animation.
            this.statusMessage.Hidden = true;
            this.statusIcon.StopAnimating ();
            this.statusIcon.Hidden = true;
        }

        void ReloadAppSettings () {
            // Label texts come from the resource strings, so they follow the app's localisation.
            this.labDriverID.Text = Resources.GetString ("DriverId");
            this.labPIN.Text = Resources.GetString ("DriverPIN");
            this.labTruckNum.Text = Resources.GetString ("TruckId");
            this.labRunDate.Text = Resources.GetString ("RunningDate");

            this.labiOSVersion.Text = string.Format (IosVersion, "104");
            this.labMaintenanceChecked.Text = Resources.GetString ("MaintananceChecked");
            this.labMaintenanceCheckPerformed.Text = Resources.GetString ("MaintananceCheckAllDone");
            // Segment 0 gets the Yes text and segment 1 the No text, which matches
            // HandleSegMaintCheckedhandleValueChanged treating 0 as checked.
            this.segMaintChecked.SetTitle (Resources.GetString ("MaintenanceCheckedYes"), 0);
            this.segMaintChecked.SetTitle (Resources.GetString ("MaintenanceCheckedNo"), 1);
        }

        /// <summary>
        /// The login values kept from the last log-on on this device, when there are any.
        /// </summary>
        void LoadPreviousLoginInfo () {
            try {
                // The file name has no folder, so it is resolved against the process's current
                // directory, the same place exitApp saves to.
                if (System.IO.File.Exists (LastLoginInfoFileName))
                    m_loginInfo = Model.LoginInfo.LoadFromFile (LastLoginInfoFileName);
            } catch (Exception) {
                // Any load failure is dropped and leaves no login values, rather than stopping the
                // screen from being built.
                m_loginInfo = null;
            }
        }

        /// <summary>
        /// Bound by selector to the login button's action in the storyboard or NIB.
        /// </summary>
        [Foundation.Action ("startLogin:")]
        private void startLogin (UIKit.UIButton sender) {
            // Checks stop at the first empty field and show its message in red; the truck number
            // is not required.
            if (string.IsNullOrWhiteSpace (this.driverId.Text)) {
                this.statusMessage.TextColor = UIColor.Red;
                this.statusMessage.Text = "Please enter your driver ID!";
                return;
            }

            if (string.IsNullOrWhiteSpace (this.driverPin.Text)) {
                this.statusMessage.TextColor = UIColor.Red;
                this.statusMessage.Text = "Please enter your PIN!";
                return;
            }

            // What was typed is what the log-on sends (CreateSessionAndLogin reads the saved values).
            CurrentSetting.DriverId = this.driverId.Text.Trim ();
            // Values are trimmed before saving, so spaces around the typed text are neither sent
            // nor kept.
            CurrentSetting.PinNumber = this.driverPin.Text.Trim ();
            CurrentSetting.TruckNo = this.truckNum.Text.Trim ();

            // A forced update replaces the log-on with an alert whose only button opens the
            // download link, waits one second on the main thread and then exits the app.
            if (!this.m_forceUpdate) {
                this.DoLogin ();
            } else {
                using (UIAlertView alert = new UIAlertView ()) {
                    alert.Title = Resources.GetString ("MandatoryUpdateTitle");
                    alert.AddButton (Resources.GetString ("MandatoryUpdateOK"));
                    alert.Message = Resources.GetString ("MandatoryUpdateBody");
                    alert.Clicked += (object s, UIButtonEventArgs args) => {
                        if (args.ButtonIndex == 0) {
                            UIApplication.SharedApplication.OpenUrl (new NSUrl (this.m_updateUrl));
                            System.Threading.Thread.Sleep (1000);
                            this.Exit ();
                        }
                    };
                    alert.Show ();
                }
            }
        }

        private void DoLogin () {
            // login the user
            this.statusMessage.Text = Resources.GetString ("RestoreCrashedSessionPleaseWait");
            // The spinner and message show at once, before the session reports any status.
            this.statusIcon.Hidden = false;
            this.statusIcon.StartAnimating ();
            this.statusMessage.Hidden = false;
            this.labMaintenanceCheckPerformed.Hidden = true;
            // The maintenance controls stay hidden until a refused, expired or update-required
            // status shows them again.
            this.segMaintChecked.Hidden = true;
            this.labMaintenanceChecked.Hidden = true;

            // Disabled for the whole log-on so it cannot be started twice; only the refused,
            // expired and update-required branch of the status handler enables it again.
            this.loginButton.Enabled = false;
            
            //verify all the datum of login
            CreateSessionAndLogin ();
        }

        void CreateSessionAndLogin () {
			// The server address comes from the config manager; attachments go to the documents
			// folder.
			Session = new Model.Session(new DataAccess.DirectHttp.SessionDal { ServerUrl = Model.Config.ConfigManager.Instance.Configs.ServerUrl }) {
				// the jobs' pictures are kept under the documents folder, as the app's own session keeps them
				AttachmentDataPath = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments) };
			// All three handlers are attached before StartLogIn, so no event raised during the
			// log-on is missed.
			Session.StatusUpdated += HandleM_sessionStatusUpdated;
			Session.MultipleRouteFounded += HandleMSessionMultipleRouteFounded;
			Session.AppUpgradeRequired += HandleAppUpgradeRequired;
			
			// The values come from CurrentSetting, which startLogin has just filled;
			// MaintPerformed carries the Yes or No of the maintenance check, and no run date is
			// sent.
			Session.StartLogIn(new Model.DeviceLoginInfo { DriverId = CurrentSetting.DriverId, PinNumber = CurrentSetting.PinNumber,
			              TruckNo = CurrentSetting.TruckNo, MaintPerformed = this.m_maintenanceCheck, AppVersion = Model.Device.AppVersion });
        }

        [Foundation.Action ("startLogOff:")]
        private void startLogOff (UIKit.UIButton sender) {
            // Same exit path as the Exit method.
            exitApp (sender);
        }

        [Foundation.Action ("cancelLogOff:")]
        private void cancelLogOff (UIKit.UIButton sender) {
            // Raised only when someone has subscribed.
            if (CancelLogOff != null) {
                CancelLogOff (this, new EventArgs (){});                
            }
        }
        public event EventHandler CancelLogOff;


        [Foundation.Action ("backToDashboard:")]
        private void backToDashboard (UIKit.UIButton sender) {
            // Missing saved values become empty strings; the run date and the maintenance answer
            // are carried over as they are.
            Model.DeviceLoginInfo loginInfo = new Model.DeviceLoginInfo { DriverId = CurrentSetting.DriverId ?? "",
                                    PinNumber = CurrentSetting.PinNumber ?? "",
                                    TruckNo = CurrentSetting.TruckNo ?? "",
                                    EventDate = CurrentSetting.EventDate,
                                    MaintPerformed = m_maintenanceCheck };

            // Marked as restoring and given the status handler, so any status it reports shows in
            // the status line.
            Session = new Model.Session (new DataAccess.DirectHttp.SessionDal (), loginInfo);
            Session.Restoring = true;
            Session.StatusUpdated += HandleM_sessionStatusUpdated;
            CheckCrashedSession ();
        }


        [Foundation.Action ("exitApp:")]
        private void exitApp (UIKit.UIButton sender) {
            #pragma warning disable 612, 618
            // Warnings 612 and 618 are the obsolete-member warnings, silenced for this status bar
            // call only.
            UIApplication.SharedApplication.SetStatusBarHidden (false, true);
            #pragma warning restore 612, 618
            // Shrinks the view to 90 percent and fades it to 40 percent over one second while the
            // save below runs.
            UIView.BeginAnimations ("ExitApp");   
            UIView.SetAnimationCurve (UIViewAnimationCurve.EaseIn);   
            UIView.SetAnimationDuration (1.0);
            this.View.Transform = CoreGraphics.CGAffineTransform.MakeScale (0.9f, 0.9f);
            this.View.Alpha = 0.4f;
            UIView.CommitAnimations(); 

            // The login info save runs on a pool thread while this thread blocks on WaitOne until Set,
            // so the save always finishes before the terminate hook runs. Disposing the event
            // before Set would throw, which is why the wait stays inside the using block.
            using (System.Threading.AutoResetEvent are = new System.Threading.AutoResetEvent(false)) {
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(Object p) {
                    // Writes to the same relative file name that LoadPreviousLoginInfo reads at
                    // the next start.
                    m_loginInfo.SaveToFile(LastLoginInfoFileName, false);
                    are.Set();
                });
                are.WaitOne();
            }

            // start exit event
			try {
				// An exception from the terminate hook is written to the console and not thrown
				// on.
				AppDelegateCommon.SharedInstance.WillTerminate (UIApplication.SharedApplication);
			} catch (Exception ex) {
				Console.WriteLine (ex);
			}
        }
        #endregion

        #region Private Fields
        BackgroundWorker m_restoreSessionWorker;
		
		private Model.LoginInfo m_loginInfo;

		/// <summary>
		/// The login values last entered on this device (driver, PIN, truck, run date), kept in
		/// m_loginInfo under this device's id.
		/// </summary>
		Model.DeviceLoginInfo CurrentSetting {
			get {
				// The device id from the shared settings identifies this device's entry in the
				// login values.
				string deviceId = Dalvaria.WasteOnBoard.Util.CommonUtilSettings.Default.deviceId;
				// With nothing loaded, a new login info for this device is created, so the getter
				// never returns from a null m_loginInfo.
				if (m_loginInfo == null) {
					m_loginInfo = new Model.LoginInfo ();
					m_loginInfo.DeviceId = deviceId;
				}
				// When this device has no entry yet, one is added with its id before
				// CurrentDeviceInfo is read again.
				if (m_loginInfo.CurrentDeviceInfo == null)
					m_loginInfo.DeviceInfo.Add (new Model.DeviceLoginInfo { Id = deviceId });
				return m_loginInfo.CurrentDeviceInfo;
			}
		}
		
		/// <summary>
		/// A bare file name, used both for loading and for saving the login values.
		/// </summary>
		private static readonly string LastLoginInfoFileName = "lastLoginInfo.xml";

        private static string LogSource = null;

        #endregion

        /// <summary>
        /// Set once in ViewDidLoad from the device's features; it decides whether the checklist
        /// button shows and whether the login button waits for Yes.
        /// </summary>
        bool m_maintenanceCheckRequired = false;
        List<CheckItemGroup> m_testingChecklist;
        CustomerTableViewSource m_tableViewSource = null;
        /// <summary>
        /// Written only from the segment's selection; it is sent with the log-on as MaintPerformed.
        /// </summary>
        bool m_maintenanceCheck = false;
        DateTimeTextFieldDelegate m_runDateDelegate;

        #region Outlets
        /// <summary>
        /// Outlets are set by name from the storyboard or NIB when the view loads.
        /// </summary>
        [Foundation.Outlet]
        UIButton btnChecklist { get; set; }

        [Foundation.Outlet]
        UIButton btnCloseStatus { get; set; }

        [Foundation.Outlet]
        UIButton btnRecoverData { get; set; }

        [Foundation.Outlet]
        UIButton btnResume { get; set; }

        [Foundation.Outlet]
        UIButton btnStandaloneMode { get; set; }

        [Foundation.Outlet]
        UIButton btnStandaloneSettings { get; set; }

        [Foundation.Outlet]
        UIButton btnUpdate { get; set; }

        [Foundation.Outlet]
        UITextField driverId { get; set; }

        [Foundation.Outlet]
        UILabel driverName { get; set; }

        [Foundation.Outlet]
        UITextField driverPin { get; set; }

        [Foundation.Outlet]
        UIImageView imgTitle { get; set; }

        [Foundation.Outlet]
        UILabel labDriverID { get; set; }

        [Foundation.Outlet]
        UILabel labiOSVersion { get; set; }

        [Foundation.Outlet]
        UILabel labMaintenanceChecked { get; set; }

        [Foundation.Outlet]
        UILabel labMaintenanceCheckPerformed { get; set; }

        [Foundation.Outlet]
        UILabel labPIN { get; set; }

        [Foundation.Outlet]
        UILabel labRunDate { get; set; }

        [Foundation.Outlet]
        UILabel labTruckNum { get; set; }

        [Foundation.Outlet]
        UIView lblIOsVersion { get; set; }

        [Foundation.Outlet]
        UIButton loginButton { get; set; }

        [Foundation.Outlet]
        UILabel regoNum { get; set; }

        [Foundation.Outlet]
        UISegmentedControl segMaintChecked { get; set; }

        [Foundation.Outlet]
        UIActivityIndicatorView statusIcon { get; set; }

        [Foundation.Outlet]
        UILabel statusMessage { get; set; }

        [Foundation.Outlet]
        UITextView summary { get; set; }

        [Foundation.Outlet]
        UITableView tableChecklist { get; set; }

        [Foundation.Outlet]
        UITextField textRunDate { get; set; }

        [Foundation.Outlet]
        UITextField truckNum { get; set; }

        [Foundation.Outlet]
        UILabel versionNum { get; set; }

        [Foundation.Outlet]
        UIView viewChecklist { get; set; }

        [Foundation.Outlet]
        UIView viewContent { get; set; }

        [Foundation.Outlet]
        UIView viewLogin { get; set; }

        [Foundation.Outlet]
        UIView viewStatus { get; set; }

        /// <summary>
        /// Disposes each outlet and sets it to null.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            // Each outlet is disposed only if it is still set, so one already released, like the
            // standalone button after ViewDidDisappear, is skipped.
            if (btnChecklist != null) {
                btnChecklist.Dispose ();
                btnChecklist = null;
            }
            if (btnCloseStatus != null) {
                btnCloseStatus.Dispose ();
                btnCloseStatus = null;
            }
            if (btnRecoverData != null) {
                btnRecoverData.Dispose ();
                btnRecoverData = null;
            }
            if (btnResume != null) {
                btnResume.Dispose ();
                btnResume = null;
            }
            if (btnStandaloneMode != null) {
                btnStandaloneMode.Dispose ();
                btnStandaloneMode = null;
            }
            if (btnStandaloneSettings != null) {
                btnStandaloneSettings.Dispose ();
                btnStandaloneSettings = null;
            }
            if (btnUpdate != null) {
                btnUpdate.Dispose ();
                btnUpdate = null;
            }
            if (driverId != null) {
                driverId.Dispose ();
                driverId = null;
            }
            if (driverName != null) {
                driverName.Dispose ();
                driverName = null;
            }
            if (driverPin != null) {
                driverPin.Dispose ();
                driverPin = null;
            }
            if (imgTitle != null) {
                imgTitle.Dispose ();
                imgTitle = null;
            }
            if (labDriverID != null) {
                labDriverID.Dispose ();
                labDriverID = null;
            }
            if (labiOSVersion != null) {
                labiOSVersion.Dispose ();
                labiOSVersion = null;
            }
            if (labMaintenanceChecked != null) {
                labMaintenanceChecked.Dispose ();
                labMaintenanceChecked = null;
            }
            if (labMaintenanceCheckPerformed != null) {
                labMaintenanceCheckPerformed.Dispose ();
                labMaintenanceCheckPerformed = null;
            }
            if (labPIN != null) {
                labPIN.Dispose ();
                labPIN = null;
            }
            if (labRunDate != null) {
                labRunDate.Dispose ();
                labRunDate = null;
            }
            if (labTruckNum != null) {
                labTruckNum.Dispose ();
                labTruckNum = null;
            }
            if (lblIOsVersion != null) {
                lblIOsVersion.Dispose ();
                lblIOsVersion = null;
            }
            if (loginButton != null) {
                loginButton.Dispose ();
                loginButton = null;
            }
            if (regoNum != null) {
                regoNum.Dispose ();
                regoNum = null;
            }
            if (segMaintChecked != null) {
                segMaintChecked.Dispose ();
                segMaintChecked = null;
            }
            if (statusIcon != null) {
                statusIcon.Dispose ();
                statusIcon = null;
            }
            if (statusMessage != null) {
                statusMessage.Dispose ();
                statusMessage = null;
            }
            if (summary != null) {
                summary.Dispose ();
                summary = null;
            }
            if (tableChecklist != null) {
                tableChecklist.Dispose ();
                tableChecklist = null;
            }
            if (textRunDate != null) {
                textRunDate.Dispose ();
                textRunDate = null;
            }
            if (truckNum != null) {
                truckNum.Dispose ();
                truckNum = null;
            }
            if (versionNum != null) {
                versionNum.Dispose ();
                versionNum = null;
            }
            if (viewChecklist != null) {
                viewChecklist.Dispose ();
                viewChecklist = null;
            }
            if (viewContent != null) {
                viewContent.Dispose ();
                viewContent = null;
            }
            if (viewLogin != null) {
                viewLogin.Dispose ();
                viewLogin = null;
            }
            if (viewStatus != null) {
                viewStatus.Dispose ();
                viewStatus = null;
            }
        }
        #endregion
    }
}
