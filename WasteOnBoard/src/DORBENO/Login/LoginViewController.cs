/*
 * Runs the login screen, which has truck and driver ID fields, one action button whose meaning
 * changes, a menu and a status list. ViewDidLoad restores the saved IDs, draws the button and
 * checks for a crashed session. A Login tap runs an update check on a background task, then goes
 * through StartLogin, DoLogin and CreateSessionAndLogin to Session.StartLogIn, and
 * HandleLoginStatusUpdated raises Success. Recovery logs on again, polls the connection in a
 * BackgroundWorker, then swaps the stored session in through ContinueCrashedSession. Session
 * callbacks arrive off the main thread and are marshalled with InvokeOnMainThread. A
 * multiple-route callback blocks on an AutoResetEvent until the picker sets it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;
using CoreLocation;
using WasteOnBoard;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Features;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.DataAccess;
using WasteOnBoard.DORBENO.TableSource;
using WasteOnBoard.DORBENO.Feedback;
using ViewAdapter = System.Collections.Generic.Queue<UIKit.UIView>;


namespace WasteOnBoard.DORBENO.Login
{
    [Register("LoginViewController")]
    public partial class LoginViewController : UIViewController
    {
        /// <summary>
        /// Saved truck and driver IDs from the last login; read at startup by
        /// LoadPreviousLoginInfo.
        /// </summary>
        internal static readonly string LastLoginInfoFileName = Path.Combine(SessionPath, "lastlogininfo.xml");

        private const string NewAppIdentifier = "amcsmom://";
        /// <summary>
        /// Sentinel value of Session.CurrentRouteId meaning no route is known; while it holds, the
        /// navigation refresh is skipped and CanRecover is false.
        /// </summary>
        private const int UnknownId = -1;
        /// <summary>
        /// Source name for the Logger entries written when updating and when opening copy-settings.
        /// </summary>
        private const string ViewName = "Login";
        private const string AlertRecover = "Recovery Login";
        private const string ActionUpdateToNewVersion = "Update({0} to {1})";
        private const string ActionFirstLogin = "Version({0})";
        private const string IosVersion = "iOS ({0})";
        /// <summary>
        /// Source name for this screen's Logger.Info and Logger.Error entries, including the logout
        /// records written by DeleteAppData.
        /// </summary>
        private const string LogSource = "LoginView";
        /// <summary>
        /// Filled with the first preferred device language before copy-settings opens, e.g. "Device
        /// Language(en)".
        /// </summary>
        private const string ActionLanguageSettings = "Device Language({0})";

        /// <summary>
        /// Text of the tablet restore prompt; ClearStickyAlerts removes a status line with exactly
        /// this text.
        /// </summary>
        private const string AppCrashMessage = "Sorry, the app seems to have crashed just now, but we've saved the session data. \n\nDo you want to try restoring it and resume your work?";


        /// <summary>
        /// {0} is the current server URL and {1} the application identifier, joined with nothing
        /// between them, so the server URL must already end in a slash for the page name to follow
        /// it.
        /// </summary>
        private const string ReleaseNotesUrl = "{0}releaseNotes.jspa?id={1}";


        /// <summary>
        /// Decides what btnAction does; the same button means update, login, recover or retry
        /// licence.
        /// </summary>
        enum BtnActionType { Update, Login, Recover, License };

        /// <summary>
        /// Set to true by the worker once enough connection samples arrived; it sends
        /// RestoreCrashedSession to ContinueCrashedSession and makes HandleRunWorkerCompleted
        /// resume the session.
        /// </summary>
        private bool _recoverSession;
        /// <summary>
        /// Version reported by the last update check that found a difference; it is used only in
        /// UpdateApp's log lines.
        /// </summary>
        private string _newVersion;
        private bool _sendVersion;

        private bool _forceUpdate;
        /// <summary>
        /// True only when the update check began from the Login button; CompleteUpdateCheck then
        /// continues into StartLogin instead of just showing the panel again.
        /// </summary>
        private bool _updateCheckButton;

        /// <summary>
        /// Download address from the last update check; UpdateApp opens it and names it in the
        /// not-found alert.
        /// </summary>
        private string _updateUrl;

        /// <summary>
        /// State that BtnActionTouchUpInside switches on; only UpdateBtnActionVisual assigns it.
        /// </summary>
        private BtnActionType _actionType;
        /// <summary>
        /// The last login's saved data, read from LastLoginInfoFileName at startup and replaced on
        /// each new login.
        /// </summary>
        private LoginInfo _loginInfo;

        /// <summary>
        /// Date picker delegate built in Initialize; it formats with Format.DateFormat in the local
        /// time zone.
        /// </summary>
        private DateTimeTextFieldDelegate _runDateDelegate;

        /// <summary>
        /// Resource ids of sticky status lines; zero means none is shown, and a non-zero id is
        /// turned into text so ClearStickyAlerts can remove the matching line.
        /// </summary>
        private int _loginMessage;
        private int _licenseMessage;

        /// <summary>
        /// Holds the status lines shown in tvStatus; every change is followed by
        /// tvStatus.ReloadData.
        /// </summary>
        private TableStatusSource _statusSource;

        /// <summary>
        /// A new worker is created on each CheckCrashedSession that can recover;
        /// HandleSessionStatusUpdated starts it after the relogin succeeds.
        /// </summary>
        private BackgroundWorker _restoreSessionWorker;
        /// <summary>
        /// The stored session being recovered, from the recovery's log-on until it goes on.
        /// </summary>
        private Session _crashedSession;
        /// <summary>
        /// Popover showing the route picker; DismissPopOverOrModalView always resets it to null.
        /// </summary>
        private UIPopoverController _popOver;
        /// <summary>
        /// Starts unsignalled; each Set from the picker releases one waiting thread and then resets
        /// itself, so every route request waits for its own choice.
        /// </summary>
        private readonly AutoResetEvent _routeSelectedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Event args of the pending route request; the picker's Done handler writes the chosen
        /// route back into this same object.
        /// </summary>
        private Session.MultipleRouteFoundedEventArgs _routesFound;

        /// <summary>
        /// Set by ForceToEnable; the LicenseSession setter and the first CreateLicenseSession clear
        /// it.
        /// </summary>
        private bool _maintenanceCheck;
        private bool _maintenanceCheckDone;
        /// <summary>
        /// Licence session shared with the app delegate, or one assigned through LicenseSession.
        /// </summary>
        private ILicenseSession _licenseSession;

        /// <summary>
        /// Identifies whether to keep the main UI Visibility
        /// </summary>
        public bool IsVisible { get; private set; }

        public event EventHandler SessionChanged;
        /// <summary>
        /// Raised by OnLicenseResponse with the licence session as sender.
        /// </summary>
        public event EventHandler LicenseSessionChanged;
        /// <summary>
        /// Raised when a log-in succeeds; the app delegates then replace the login screen.
        /// </summary>
        public event EventHandler Success;
        /// <summary>
        /// Raised from the picker's Done handler, after SelectedRoute has been set on the args.
        /// </summary>
        public event EventHandler<Session.MultipleRouteFoundedEventArgs> RouteSelected;

        /// <summary>
        /// Assigning a session resets the maintenance flags, attaches handlers and starts it
        /// immediately; CreateLicenseSession subscribes again on each assignment.
        /// </summary>
        public ILicenseSession LicenseSession
        {
            set
            {
                _licenseSession = value;
                _maintenanceCheckDone = false;
                _maintenanceCheck = false;
                CreateLicenseSession();
                // ForceCheck runs after CreateLicenseSession has attached the failure handler, so
                // a failed check reaches OnLicenseResponse.
                _licenseSession.ForceCheck();
            }
        }

        /// <summary>
        /// Always reads the app-wide session, so after ContinueCrashedSession replaces it every
        /// later access here sees the restored session.
        /// </summary>
        public Session Session { get { return AppDelegateCommon.SharedInstance.Session; } }

        /// <summary>
        /// Set once sticky notes have been fetched; SetButtenBackToPrevState and ReloadAppSettings
        /// read it.
        /// </summary>
        bool _receivedStickNotes;

        /// <summary>
        /// Token returned by AddObserver; it is the handle needed to remove this observer.
        /// </summary>
        private NSObject _textValueChange;

        private static string UserInterface
        {
            // Gives "iPhone" or "iPad", which CopySettingsUrl inserts into its format.
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? "iPhone" : "iPad"; }
        }

        private static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public LoginViewController()
        {
        }

        public LoginViewController(bool isVisible)
        {
            // Sets the starting visibility that ManagePanelVisibility(IsVisible) calls use;
            // ViewDidAppear sets it to true.
            IsVisible = isVisible;
        }

        /// <summary>
        /// Blocks the calling thread until a route is picked in the route picker; calling this on
        /// the main thread would freeze the UI.
        /// </summary>
        private void Initialize()
        {
            // Nothing after this runs until _routeSelectedEvent is signalled.
            _routeSelectedEvent.WaitOne();

            CreateLicenseSession();
            CreateRunDateDelgate();
            ManagePanelVisibility(true);
            ClearNotifications();
            UpdateLabels();
            UpdateTextFields();
            UpdateButtons();

            // Navigation info is refreshed only once a route is known.
            if (Session.CurrentRouteId != UnknownId)
                NavigationManager.UpdateNavigationInfo();

            // The previous login is restored before the crash check, so CanRecover compares
            // against the restored Session.Login.
            LoadPreviousLoginInfo();
            CheckCrashedSession();
        }

        public override void ViewDidDisappear(bool animated)
        {
            // Closes a picker popover or presented menu page so it does not stay over the next
            // screen.
            DismissPopOverOrModalView();

            base.ViewDidDisappear(animated);
        }

        /// <summary>
        /// Returns to an empty login panel; the config-update handler added in ForceToEnable calls
        /// it.
        /// </summary>
        private void ResetToLogin()
        {
            DismissPopOverOrModalView();
            UpdateTextFields();
            ClearNotifications();
            ManagePanelVisibility(true);
        }

        #region View lifecycle

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            Device.AppVersion = typeof(AppDelegateCommon).Assembly.GetName().Version.ToString();

            // The box starts unchecked; BtnChkBoxTouchUpInside swaps the image each time DebugMode
            // is toggled.
            btnChkBox.SetImage(UIImage.FromFile("Images/checkbox_unchecked.png"), UIControlState.Normal);

            btnMenu.Layer.CornerRadius = 3.0f;
            btnAction.Layer.CornerRadius = 3.0f;

            Title = R.SouceGet("view_title_login");

            // The source is set before the handlers are attached, so status lines added later have
            // a table to go into.
            _statusSource = new TableStatusSource();
            tvStatus.Source = _statusSource;

            btnMenu.TouchUpInside += BtnMenuTouchUpInside;
            btnAction.TouchUpInside += BtnActionTouchUpInside;
            btnChkBox.TouchUpInside += BtnChkBoxTouchUpInside;

            // Pressing Return in the truck field fetches sticky alerts for its text, as the
            // 8-character rule does while typing.
            txtTruckID.ShouldReturn = (t) =>
                {
                    ReceiveStickAlerts(txtTruckID.Text);
                    return true;
                };

            // The driver field does the same on Return, so either ID can start an alert fetch.
            txtDriverID.ShouldReturn = (t) =>
                {
                    ReceiveStickAlerts(txtDriverID.Text);
                    return true;
                };

            // Observer for every text field's change notification; TextChangedEvent filters for
            // 8-character entries.
            _textValueChange = NSNotificationCenter.DefaultCenter.AddObserver(new NSString("UITextFieldTextDidChangeNotification"), TextChangedEvent);

            // The action button starts as what the session allows: log in, or recover a crash. The
            // previous login is restored before the crash check, so CanRecover compares against it.
            LoadPreviousLoginInfo();
            UpdateTextFields();
            UpdateButtons();
            CheckCrashedSession();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            IsVisible = true; //is visible at this point

            // Re-raises the licence response when returning to a view whose licence session
            // started but whose login never ran.
            if (_licenseSession != null && Session.Status != SessionStatus.Running && _maintenanceCheckDone)
            {
                OnLicenseResponse(null);
            }

            if (_maintenanceCheckDone)
            {
                // Assumes the parent is MainMenuController; any other parent throws here.
                NavigationItem.LeftBarButtonItem = SettingsButton;
                NavigationItem.RightBarButtonItem = null;
            }
        }

        #endregion

        #region Methods
        private void CreateRunDateDelgate()
        {
            // Dates are shown with Format.DateFormat, and the picker uses the device's local time
            // zone.
            _runDateDelegate = new DateTimeTextFieldDelegate(this, UIDatePickerMode.Date) { DateFormatter = Format.DateFormat };
            _runDateDelegate.DatePicker.TimeZone = NSTimeZone.LocalTimeZone;
        }

        public void UpdateTextFields()
        {
            // A null ID shows as an empty field instead of the previous text.
            txtTruckID.Text = Session.TruckNr ?? "";
            txtDriverID.Text = Session.DriverId ?? "";
        }

        private void TextChangedEvent(NSNotification notification)
        {
            // The observer is registered without a sender, so it gets the notification from any
            // text field; the cast drops anything that is not a UITextField.
            var textField = notification.Object as UITextField;
            // Only an entry that is exactly 8 characters after trimming fetches alerts, e.g. "
            // 12345678 ".
            if (textField == null || textField.Text.Trim().Length != 8)
                return;

            ReceiveStickAlerts(textField.Text);
        }

        private enum ViewKind { Webview, SimpleText, FeedBack, Popup }

        /// <summary>
        /// Skips redrawing when the action is unchanged, unless force is set.
        /// </summary>
        private void UpdateBtnActionVisual(BtnActionType action, bool force = false)
        {
            if (_actionType == action && !force) return;
            switch (action)
            {
                case BtnActionType.Update: // Update
                    // Red means an update is pending; the server type label is hidden only in this
                    // state.
                    UpdateButton(btnAction, ColorScheme.RedColorSet, R.SouceGet("login_button_update_app"), "Images/logvicon.png");

                    lblServerType.Hidden = true;
                    break;

                case BtnActionType.Login: // Login
                    UpdateButton(btnAction, ColorScheme.GreenColorSet, R.SouceGet("login_b_login_up"), "Images/logincon.png");
                    // The version label is written only when the button turns to Login.
                    lbliOSVersion.Text = string.Format(R.SouceGet("login_lbl_version"), Device.AppVersion);
                    lblServerType.Hidden = false;
                    break;

                case BtnActionType.Recover: // Recover
                    UpdateButton(btnAction, ColorScheme.BlueColorSet, ButtonText.BtnTxtRecover, "Images/recovericon.png");
                    lblServerType.Hidden = false;
                    break;

                case BtnActionType.License: // License
                    UpdateButton(btnAction, ColorScheme.BlueColorSet, ButtonText.BtnTxtLicense, "Images/license.png");
                    lblServerType.Hidden = false;
                    break;
            }

            // The action is stored last, so the touch handler sees the type that is now shown.
            _actionType = action;
        }
        #endregion

        #region Button Handling

        /// <summary>
        /// The server type label is refreshed only when ServerSettingsModified is set, and the flag
        /// is then cleared so the next call skips the work.
        /// </summary>
        internal void UpdateServerSettings()
        {
            if (ServerSettingsModified)
            {
                lblServerType.Text = EnumDescriptionAttribute.TextOf(Device.ServerType);
                ServerSettingsModified = false;
            }
        }

        internal void UpdateLabels()
        {
            // Server settings are refreshed first so the label is current whichever button state
            // follows.
            UpdateServerSettings();
            // A pending download always overrides the recover or login state.
            if (Session.DownloadUpdate)
            {
                UpdateBtnActionVisual(BtnActionType.Update);
                SetButtenBackToPrevState();
            }
            else
            {
                // The recovery label is visible exactly when the last session crashed.
                lblRecover.Hidden = !SessionManager.Instance.LastSessionCrashed;

                UpdateBtnActionVisual(SessionManager.Instance.LastSessionCrashed
                                      ? BtnActionType.Recover
                                      : BtnActionType.Login);
            }
        }

        private void UpdateImages()
        {
        }

        private static void UpdateButton(UIButton btn, string color, string text, string icon)
        {
            // The colour argument is an asset name passed to UIColor.FromName, not a colour value.
            btn.SetTitle(text, UIControlState.Normal);
            btn.SetImage(UIImage.FromFile(icon), UIControlState.Normal);
            // An unknown colour name gives null, which leaves the layer without a background
            // colour.
            btn.Layer.BackgroundColor = UIColor.FromName(color)?.CGColor;
        }

        private void UpdateButtons()
        {
            // Button and labels are refreshed together through UpdateLabels.
            UpdateLabels();
            UpdateImages();
        }

        private string CopySettingsUrl
        {
            get
            {
                // Server URL followed by CopySettingsUrlFormat filled with "iPhone" or "iPad".
                return ConfigManager.Instance.Configs.CurrentServerUrl
                       + string.Format(CopySettingsUrlFormat, UserInterface);
            }
        }

        void BtnMenuTouchUpInside(object sender, EventArgs e)
        {
            // These four titles are also matched against the tapped title, so they must stay in
            // this order and stay distinct.
            var menuOptions = new[]
                                  {
                                      R.SouceGet("dialog_menu_option_about"), R.SouceGet("dialog_menu_option_copyright"),
                                      R.SouceGet("dialog_menu_option_release_notes"), R.SouceGet("dialog_menu_option_feedback")
                                  };
            var cancel = R.SouceGet("dialog_menu_option_cancel");

            var actionOptions = menuOptions.ToList();
            // Remove-session and copy-settings are appended after the four options, which puts
            // them at sheet indices 5 and 6.
            actionOptions.Add(R.SouceGet("dialog_menu_option_remove_session"));
            actionOptions.Add(R.SouceGet("dialog_menu_option_copy_settings"));

            var actionSheet = new UIActionSheet(R.SouceGet("dialog_menu_title"), null, cancel, null, actionOptions.ToArray());
            actionSheet.Clicked += (s, e1) =>
            {
                // Every tap first closes any open popover or page before acting.
                DismissPopOverOrModalView();

                // Indices assume Cancel at 0 and the four menu options at 1 to 4, so 5 is
                // remove-session and 6 is copy-settings; reordering the options breaks this.
                if (e1.ButtonIndex == 5)
                {
                    // A saved session is removed only after a crash; otherwise an OK-only notice
                    // explains there is nothing to clear.
                    if (SessionManager.Instance.LastSessionCrashed)
                    {
                        var message = "Are you sure you want to remove query-session?";
                        var alert = new UIAlertView("Warning", message, null, R.SouceGet("option_cancel"), R.SouceGet("option_ok"));
                        alert.Clicked += (se, e2) =>
                        {
                            // Index 0 is Cancel.
                            if (e2.ButtonIndex == 0)
                                return;

                            // The recovery label's current text becomes the reason written to the
                            // logout log.
                            var text = lblRecover.Text;
                            DeleteAppData(text);
                        };
                        alert.Show();
                    }
                    else
                    {
                        var message = R.SouceGet("dialog_message_clear_session_data");
                        new UIAlertView("Warning", message, null, R.SouceGet("option_ok")).Show();
                    }
                }
                else if (e1.ButtonIndex == 6)
                {
                    // PreferredLanguages[0] is the user's first preferred language.
                    var action = string.Format(ActionLanguageSettings, NSLocale.PreferredLanguages[0]);
                    Logger.Info(ViewName, "{0} {1}", action, Session.ToString());

                    UIApplication.SharedApplication.OpenUrl(new NSUrl(CopySettingsUrl));
                }
                else
                {
                    // Maps the tapped title back to a menu option; Cancel or an unmatched title
                    // gives null.
                    var clickedValue = menuOptions.FirstOrDefault(e2 => e2 == actionSheet.ButtonTitle(e1.ButtonIndex));

                    // The tapped title is mapped back to an option before ShowMenuOption picks a
                    // page for it.
                    ShowMenuOption(s, GetHomeMenuOptions(clickedValue));
                }
            };

            // A null sender, as in the recovery fallback, shows no sheet at all.
            if (sender is UIView)
                actionSheet.ShowFrom(((UIView)sender).Frame, View, true);
            else if (sender is UIBarButtonItem)
                actionSheet.ShowFromBarButtonItem((UIBarButtonItem)sender, true);
        }

        /// <summary>
        /// Each call adds another EndpointChanged handler, so repeated calls run the reset more
        /// than once.
        /// </summary>
        internal void ForceToEnable()
        {
            // The handler runs on each ConfigsUpdated: it hides the panel, resets the session
            // status to Init, returns to login and, after a crash, drops the saved session.
            ConfigManager.Instance.ConfigsUpdated += (s, e) =>
                {
                    ManagePanelVisibility(false);
                    Session.SetStatusUnchecked(SessionStatus.Init);
                    ResetToLogin();

                    if (SessionManager.Instance.LastSessionCrashed)
                        RemoveRecover("All the previous settings have been updated, Query has been deleted.");

                    if (s != null)
                    {
                        // The device ID file is keyed by the server URL digest, so each endpoint
                        // has its own ID.
                        DeviceIDPath = Path.Combine(SessionPath, "deviceid." + UrlDigest(ConfigManager.Instance.Configs.CurrentServerUrl) + ".xml");
                    }
                };

            // The maintenance flag is set before the session is cleared and the licence check is
            // forced.
            _maintenanceCheck = true;
            Session.Clear();
            CreateLicenseSession();
            // The check runs after CreateLicenseSession, so its failure handler is attached.
            _licenseSession.ForceCheck();
        }

        private async void DeleteAppData(string text)
        {
            // Logout completes before logs are read and data cleared, so the logout is recorded.
            await System.Threading.Tasks.Task.Run(() => Session.LogOff(false, true));

            // The item => true filter keeps every entry, and only entries at Fatal level are read.
            var logs = await LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => true, new[] { LogItem.LogLevel.Fatal });

            // Placeholders are reordered: {2} is the severity, {1} is the message.
            const string logFormat = "{0} - Logged Out because of {2}:{1}";
            // Each fatal entry is logged again as a logout reason, e.g. "{time} - Logged Out
            // because of Fatal:{message}", and the requested removal is logged last.
            foreach (var l in logs)
            {
                Logger.Info(LogSource, string.Format(logFormat, DateTime.Now, l.Message, l.Level));
            }
            Logger.Info(LogSource, string.Format(logFormat, DateTime.Now, text, "Requested"));

            // The stored session is cleared only after the records are written; UpdateButtons then
            // redraws the button from the cleared state.
            SessionManager.Instance.ClearAll();
            UpdateButtons();
        }

        void BtnActionTouchUpInside(object sender, EventArgs e)
        {
            switch (_actionType)
            {
                case BtnActionType.Update:
                    UpdateApp();
                    break;
                case BtnActionType.Login:
                    // Marks the check as started from Login so CompleteUpdateCheck goes on into
                    // StartLogin when the app is current.
                    _updateCheckButton = true;
                    CheckForUpdates();
                    break;
                case BtnActionType.Recover:
                    StartRecovery();
                    break;
                case BtnActionType.License:
                    RetryLicense();
                    break;
            }
        }

        void BtnChkBoxTouchUpInside(object sender, EventArgs e)
        {
            // Toggles the session flag; the image follows the new value.
            Session.DebugMode = !Session.DebugMode;
            if (Session.DebugMode)
            {
                btnChkBox.SetImage(UIImage.FromFile("Images/checkbox_checked.png"), UIControlState.Normal);
            }
            else
            {
                btnChkBox.SetImage(UIImage.FromFile("Images/checkbox_unchecked.png"), UIControlState.Normal);
            }
        }

        private void UpdateApp()
        {
            // A failure to open the update address is logged and shown in an alert that names the
            // address.
            try
            {
                Logger.Info(ViewName, "{0} {1}",
                                       string.Format(ActionUpdateToNewVersion,
                                                     Device.AppVersion, _newVersion),
                                       Session.ToString());

                Logger.Info(LogSource, String.Format("Starting update to {0}, {1}", _newVersion, _updateUrl));
                // The update is handed to whatever handles _updateUrl; this app does not install
                // it.
                UIApplication.SharedApplication.OpenUrl(new NSUrl(_updateUrl));
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, ex);
                AppDelegateCommon.SharedInstance.ShowAlert(R.SouceGet("dialog_notfound_title"), String.Format(R.SouceGet("dialog_update_not_found_message"), _updateUrl), R.SouceGet("option_ok"));
            }
        }

        public void DisableRecover()
        {
            RemoveRecover(R.SouceGet("dialog_message_session_removed"));
        }

        /// <summary>
        /// Restarting the recovery service discards the saved session before the UI returns to
        /// Login.
        /// </summary>
        internal void RemoveRecover(string msg)
        {
            // The stored session and _crashedSession are cleared first, so
            // HandleLoginStatusUpdated stops returning early and raises Success again.
            SessionManager.Instance.ClearAll();
            _crashedSession = null;

            UpdateSessionStatus(msg);

            // The label gets the no-recovery text, so later checks do not treat it as a real
            // recovery.
            lblRecover.Text = UndetectedRecovery.UndetectedRecoveryMsg;

            // Forced, because the button may already show Login with stale visuals.
            UpdateBtnActionVisual(BtnActionType.Login, true);
            SetButtenBackToPrevState();
        }

        public void ClearNotifications()
        {
            // The session is cleared before its connection stats are reloaded.
            Session.Clear();
            Session.LoadServerConnectionStats();
            _statusSource.ClearMessages();
            tvStatus.ReloadData();

            txtTruckID.ResetField();
            txtDriverID.ResetField();

            // Sticky alert lines go last, after the list and the fields have been reset.
            ClearStickyAlerts();
        }

        /// <summary>
        /// Removing with a new lambda never matches the one added, so the endEditing path does not
        /// detach the earlier handler.
        /// </summary>
        public void SetFieldToBecomeFirsResponse(UITextField source, UITextField target, bool endEditing = false)
        {
            if (endEditing)
                source.EditingDidEnd -= (s, e) => target.BecomeFirstResponder();
            else
                source.EditingDidEnd += (s, e) => target.BecomeFirstResponder();
        }
        #endregion

        #region Delete UI Events
        private void DismissPopOverOrModalView()
        {
            // The popover is dismissed only on a phone, but the field is reset to null on either
            // device.
            if (UserInterfaceIdiomIsPhone && _popOver != null)
            {
                _popOver.Dismiss(true);
            }

            // The login menu's page is presented on a phone too; it closes as on an iPad.
            if (PresentedViewController != null)
            {
                PresentedViewController.DismissViewControllerAsync(true);
            }

            // Reset here so DismissPopOverOrModalView can be called again without effect.
            _popOver = null;
        }

        #endregion

        #region Helpers

        private bool CanRecoverWithCredentials
        {
            get
            {
                // Needs both IDs and a server URL; e.g. a truck number with an empty driver ID
                // gives false, and RestoreCrashedSession then opens the menu instead of logging
                // on.
                return !string.IsNullOrEmpty(Session.TruckNr) && !string.IsNullOrEmpty(Session.DriverId) &&
                       ConfigManager.Instance.Configs.CurrentServerUrl != null;
            }
        }

        private bool ValidEndTime
        {
            get { return Session.LogOffTime >= Session.LoginDate; }
        }

        /// <summary>
        /// The getter also copies the saved DebugMode into Session as a side effect.
        /// </summary>
        private bool CanRecover
        {
            get
            {
                // Recovery needs a known route, an existing query session and the same login name
                // as the crash.
                var canRecover = Session.CurrentRouteId != UnknownId && SessionManager.Instance.LastSessionCrashed &&
                                 SessionManager.Instance.CrashedSession != null &&
                                 SessionManager.Instance.CrashedSession.TruckNr == Session.TruckNr;

                // DebugMode follows the stored session, or false when there is none.
                Session.DebugMode = SessionManager.Instance.CrashedSession != null && SessionManager.Instance.CrashedSession.DebugMode;

                return canRecover;
            }
        }

        private static void Exit()
        {
            // The time is logged before Environment.Exit(0) ends the process, since nothing runs
            // after it.
            Logger.Info(LogSource, "User closing app: " + DateTime.Now.ToString(Format.DateTimeFormat));
            Environment.Exit(0);
        }

        /// <summary>
        /// Retrieves the Previous LoginInfo
        /// </summary>
        private void LoadPreviousLoginInfo()
        {
            // A missing file leaves _loginInfo as it was, and any load error discards it.
            try
            {
                if (File.Exists(LastLoginInfoFileName))
                    _loginInfo = LoginInfo.LoadFromFile(LastLoginInfoFileName);
            }
            catch
            {
                _loginInfo = null;
            }

            // ApplyTo writes the saved IDs into Session, and its result replaces _loginInfo.
            if (_loginInfo != null)
                _loginInfo = _loginInfo.ApplyTo(Session);
        }

        private void UpdateSessionStatus(string msg)
        {
            // Touches views, so callers on other threads wrap it in InvokeOnMainThread; it also
            // shows the login panel again.
            Session.StatusText = msg;
            _statusSource.AddMessage(msg, StatusType.Information);
            tvStatus.ReloadData();
            ManagePanelVisibility(true);
        }

        /// <summary>
        /// Shows a message from the app (log-off reason, server notice) in the status list.
        /// </summary>
        public void SetMessage(string msg)
        {
            // Null or empty messages are dropped; the rest are marshalled to the main thread.
            if (!string.IsNullOrEmpty(msg))
                InvokeOnMainThread(() => UpdateSessionStatus(msg));
        }

        private void HandleLoginStatusUpdated(object sender, StatusChangedEventArgs e)
        {
            // Subscribed by CreateSessionAndLogin; final outcomes unsubscribe the handler, and
            // other statuses only add their message.
            switch (e.NewStatus)
            {
                // Logged on, with the vehicle inspection still to do.
                case SessionStatus.NotYetKnown:
                case SessionStatus.LoginSuccessful:
                    // Unsubscribed before acting so a later status does not run Success again.
                    Session.StatusUpdated -= HandleLoginStatusUpdated;
                    InvokeOnMainThread(() =>
                    {
                        // A recovery's own handler shows the status; it goes on with the stored session
                        // once the connection holds.
                        if (_crashedSession != null)
                            return;
                        if (!string.IsNullOrEmpty(e.Message))
                            UpdateSessionStatus(e.Message);
                        Success?.Invoke(this, EventArgs.Empty);
                    });
                    break;
                case SessionStatus.Rejected:
                case SessionStatus.Expired:
                case SessionStatus.UpdateRequired:
                    // Failure statuses also unsubscribe, show the message, re-enable the inputs
                    // and check whether the device is blocked.
                    Session.StatusUpdated -= HandleLoginStatusUpdated;
                    SessionInlogError(e.Message);
                    InvokeOnMainThread(() => ProcessDeviceBlocked(Session.DeviceBlocked, ""));
                    break;
                default:
                    if (!string.IsNullOrEmpty(e.Message))
                        InvokeOnMainThread(() => UpdateSessionStatus(e.Message));
                    break;
            }
        }

        /// <summary>
        /// Shows the login panel (ID fields and buttons) or hides it while a check or log-in runs.
        /// </summary>
        private void ManagePanelVisibility(bool visible)
        {
            // One flag shows or hides the ID fields, the action button and the menu button
            // together.
            txtTruckID.Hidden = txtDriverID.Hidden = btnAction.Hidden = btnMenu.Hidden = !visible;
        }

        private void ChangeInputFieldsState(bool status)
        {
            // The action button is not in this group, so it stays tappable while the fields are
            // disabled.
            txtDriverID.Enabled = txtTruckID.Enabled = btnMenu.Enabled = status;
        }

        private void RemoveStatusMessage(string msg)
        {
            // RemoveLastStatus is given the exact text that was added, and the table is then
            // redrawn.
            _statusSource.RemoveLastStatus(msg);
            tvStatus.ReloadData();
        }
        #endregion

        #region Handlers
        private void ClearStickyAlerts()
        {
            // The crash line is removed only when imgLogoSmall is present and RecognizesError
            // returns true.
            if (imgLogoSmall != null && imgLogoSmall.RecognizesError())
                RemoveStatusMessage(AppCrashMessage);

            // GetResourceString turns the stored id back into the text that was added, so the
            // match is exact.
            if (_licenseMessage != 0)
                RemoveStatusMessage(_licenseMessage.GetResourceString());

            if (_loginMessage != 0)
                RemoveStatusMessage(_loginMessage.GetResourceString());
        }

        private void ReloadAppSettings()
        {
            InvokeOnMainThread(() =>
            {
                ManagePanelVisibility(IsVisible);

                ReceivedStickyNotes(_receivedStickNotes);
                UpdateButtons();
            });
        }

        private void SetButtenBackToPrevState()
        {
            if (_receivedStickNotes && lblRecover.Hidden && SessionManager.Instance.LastSessionCrashed)
            {
                var recoveryExists = !lblRecover.Hidden && !string.IsNullOrEmpty(lblRecover.Text) &&
                                 lblRecover.Text != UndetectedRecovery.UndetectedRecoveryMsg;

                if (recoveryExists)
                    OnLicenseResponse(null);
            }
        }

        /// <summary>
        /// The failure args are not used: the panel is shown, the current status text is added
        /// again and LicenseSessionChanged is raised.
        /// </summary>
        private void OnLicenseResponse(LicenseVerificationFailedEventArgs e)
        {
            ManagePanelVisibility(true);
            UpdateSessionStatus(Session.StatusText);
            // The handler is copied to a local first, so it cannot change between the null check
            // and the call.
            var license = LicenseSessionChanged;

            if (license != null)
                license(_licenseSession, EventArgs.Empty);
        }

        private void CreateLicenseSession()
        {
            // An existing session is reused; only the first use takes the app delegate's session
            // and clears the maintenance flag.
            if (_licenseSession == null)
            {
                _maintenanceCheck = false;
                _licenseSession = AppDelegateCommon.SharedInstance.LicenseSession;
            }

            // Subscribed on every call, so repeated calls stack duplicate handlers.
            _licenseSession.LicenseVerificationFailed += (s, e) => OnLicenseResponse(e);
            // The controller is set as the receiver on every call, including calls for a reused
            // session.
            _licenseSession.Receiver = this;
        }

        private void CheckCrashedSession()
        {
            if (CanRecover) // We have a previous failed session
            {
                // The worker is created and wired before any restore, so
                // HandleSessionStatusUpdated can start it after the relogin.
                _restoreSessionWorker = new BackgroundWorker();
                _restoreSessionWorker.DoWork += BackgroundWorkerResume;
                _restoreSessionWorker.RunWorkerCompleted += HandleRunWorkerCompleted;

                // The button shows Recover even before the user answers the tablet prompt.
                UpdateBtnActionVisual(BtnActionType.Recover);
                // Phones restore without asking; tablets ask first, where index 0 cancels.
                if (UserInterfaceIdiomIsPhone)
                {
                    RestoreCrashedSession();
                }
                else
                {
                    var alert = new UIAlertView("", AppCrashMessage, null, R.SouceGet("option_cancel"), R.SouceGet("option_ok"));
                    alert.Clicked += (s, e) =>
                    {
                        switch (e.ButtonIndex)
                        {
                            case 0:
                                RemoveRecover(R.SouceGet("login_recovery_cancelled_log")); // Cancel recovery
                                break;
                            default:
                                RestoreCrashedSession(); // Restore Session
                                break;
                        }
                    };
                    alert.Show();
                }
            }
        }

        /// <summary>
        /// Polls up to 120 times at 250 ms, about 30 seconds, until 6 connection samples are in;
        /// status text changes at fixed counts.
        /// </summary>
        private void BackgroundWorkerResume(object sender, DoWorkEventArgs e)
        {
            // Six samples are required, and timeOut * 20 gives 120 attempts.
            const int timeOut = 6; int timeToAttempts = timeOut * 20;

            while (Session.ConnectionSampleCount < timeOut &&
                timeToAttempts-- > 0)
            {
                // timeToAttempts is decremented in the condition, so it never equals 120 inside
                // the loop and the first message is never shown.
                if (timeToAttempts - 120 == 0)
                    InvokeOnMainThread(() => { UpdateSessionStatus("Querying session status."); });
                else if (timeToAttempts - 80 == 0)
                    InvokeOnMainThread(() => { UpdateSessionStatus("Retrieving session parameters."); });
                else if (timeToAttempts - 50 == 0)
                    InvokeOnMainThread(() => { UpdateSessionStatus("Recovery in process. Please standby..."); });
                else if (timeToAttempts - 20 == 0) // 5 seconds
                    InvokeOnMainThread(() => { UpdateSessionStatus("Recovery is taking longer than usual. Please standby..."); });

                // Each pass sleeps 250 ms, so the 80, 50 and 20 messages appear on the 40th, 70th
                // and 100th pass, about 10, 17 and 25 seconds in; at 20, about 5 seconds remain.
                Thread.Sleep(250);
            }

            // Restores only with enough samples; otherwise the saved session is dropped as timed
            // out.
            if (Session.ConnectionSampleCount >= timeOut)
                InvokeOnMainThread(() =>
                {
                    // InvokeOnMainThread waits for this block, so _recoverSession is already true
                    // when HandleRunWorkerCompleted runs.
                    ManagePanelVisibility(IsVisible);
                    _recoverSession = true;
                    // With _recoverSession set, this call goes straight to ContinueCrashedSession.
                    RestoreCrashedSession();
                });
            else
            {
                InvokeOnMainThread(() =>
                {
                    RemoveRecover(R.SouceGet("login_recovery_timedout_log")); // Recovery Timeout
                });
            }
        }

        private void RestoreCrashedSession()
        {
            // The whole body runs on the main thread because the worker also calls this method.
            InvokeOnMainThread(() =>
            {
                if (_recoverSession)
                {
                    ContinueCrashedSession();
                    return;
                }
                // Credentials come from the recovery store, then are overwritten by the text
                // fields below.
                _crashedSession = SessionManager.Instance.CrashedSession;
                // The stored session's credentials are loaded into the live session before
                // CanRecoverWithCredentials checks them.
                Session.LoadCredentials(_crashedSession);

                if (CanRecoverWithCredentials)
                {
                    lblRecover.Hidden = true;
                    // The fields are disabled so the IDs copied next cannot change during the
                    // relogin.
                    ChangeInputFieldsState(false);
                    UpdateButtons();
                    Session.LoginInfo.TruckNo = txtTruckID.Text;
                    Session.DriverId = txtDriverID.Text;
                    // One-shot subscription; HandleSessionStatusUpdated removes itself after the
                    // first status.
                    Session.StatusUpdated += HandleSessionStatusUpdated;
                    UpdateSessionStatus(R.SouceGet("login_recovery_pleasewait_status"));
                    RetryLogin();
                }
                else
                {
                    // Without stored credentials the menu is opened so the user can clear the
                    // session; with a null sender no sheet is shown.
                    BtnMenuTouchUpInside(null, null);
                }
            });
        }

        /// <summary>
        /// The log-on made for the recovery went through and its connection holds: the stored
        /// session becomes the app's under the new log-on's key (it is resumed when the worker
        /// completes), and the session that logged on for it is let go.
        /// </summary>
        private void ContinueCrashedSession()
        {
            var loggedOn = Session;
            // The registry entry is found by reference to the logged-on session; when none
            // matches, nothing is removed.
            var info = SessionManager.Instance.SessionInfoList.InfoItems.Find(i => i.Session == loggedOn);
            if (info != null)
                SessionManager.Instance.RemoveSession(info);
            // The temporary session's connection is closed before the stored session takes its
            // place.
            loggedOn.SessionDal.Disconnect();
            // The stored session takes over the new log-on's key.
            _crashedSession.Key = loggedOn.Key;
            AppDelegateCommon.SharedInstance.Session = _crashedSession;
            // Cleared so later status handlers stop treating the session as a recovery.
            _crashedSession = null;
            UpdateBtnActionVisual(BtnActionType.Login);
            // Success tells the app delegates to leave the login screen with the restored session.
            Success?.Invoke(this, EventArgs.Empty);
        }

        private void SessionInlogError(string message)
        {
            // Marshalled so it can be called from session callbacks; the inputs are re-enabled so
            // the user can try again.
            InvokeOnMainThread(() =>
            {
                UpdateSessionStatus(message);
                ManagePanelVisibility(IsVisible);
                ChangeInputFieldsState(true);
            });
        }

        private void HandleRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On timeout _recoverSession stays false, so nothing is resumed.
            if (_recoverSession)
            {
                Session.Resume(true);
            }
        }

        private void HandleSessionStatusUpdated(object sender, StatusChangedEventArgs e)
        {
            InvokeOnMainThread(() =>
            {
                switch (e.NewStatus)
                {
                    case SessionStatus.LoggingIn:
                        // The log-on has begun; its outcome comes next.
                        return;
                    // Logged on, with the vehicle inspection still to do.
                    case SessionStatus.NotYetKnown:
                    case SessionStatus.LoginSuccessful:
                        UpdateSessionStatus(e.Message);
                        // The background poll starts only after a successful relogin.
                        _restoreSessionWorker.RunWorkerAsync();
                        break;
                    default:
                        // Any other outcome shows the error, drops the stored session and clears
                        // the recovery flag.
                        SessionInlogError(e.Message);
                        RemoveRecover(R.SouceGet("login_recovery_aborted_log")); // Aborted recovery
                        _recoverSession = false;
                        break;
                }

                // Reached for every status except LoggingIn, which returns earlier, so the handler
                // stays subscribed until an outcome arrives.
                Session.StatusUpdated -= HandleSessionStatusUpdated;
            });
        }

        private void HandleSessionMultipleRouteFounded(object sender, Session.MultipleRouteFoundedEventArgs e)
        {
            // The session reads e.SelectedRoute when this returns, so the picker's choice is waited for.
            _routesFound = e;
            // The picker is shown on the main thread while this thread waits, so this handler must
            // not run on the main thread.
            InvokeOnMainThread(() => ShowMultipleRoutePicker(e.Routes));
            _routeSelectedEvent.WaitOne();
        }

        private void ShowMultipleRoutePicker(List<Route> routes)
        {
            var picker = new SimplePickerView();
            var contentViewController = new UIViewController { View = picker.View, PreferredContentSize = new CGSize(320f, 220f) };
            // The first route is preselected, so routes must hold at least one entry.
            picker.SetStringItems(routes.Select(r => r.DisplayName).ToList(), routes[0].DisplayName);

            // Hide the pop as this can happen when the app goes to the background.
            DismissPopOverOrModalView();

            var nav = new UINavigationController(contentViewController);
            // The picker appears from the menu button's frame.
            ShowPopOver(btnMenu, nav); // will be hidden under mask!

            picker.Done += (s, e1) =>
            {
                var handleArgs = _routesFound;
                // The picker index maps back to routes because the display names were listed in
                // the same order.
                handleArgs.SelectedRoute = routes[picker.SelectedStringIndex];
                ManagePanelVisibility(IsVisible);
                ClearNotifications();
                var handler = RouteSelected;
                if (handler != null)
                {
                    handler(s, handleArgs);
                }

                // Set only after SelectedRoute is written, so the waiting session thread reads the
                // choice.
                _routeSelectedEvent.Set();
                DismissPopOverOrModalView();
            };
            // Cancel never calls Set; the process ends instead.
            nav.NavigationBar.TopItem.LeftBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, (s, e1) =>
            {
                ManagePanelVisibility(IsVisible);
                ClearNotifications();
                // Cancelling the picker closes the app rather than returning to login.
                Exit();
            });
        }

        private void ShowPopOver(UIView button, UIViewController contentViewController)
        {
            _popOver = new UIPopoverController(contentViewController);
            _popOver.PopoverContentSize = new CGSize(320f, 220f);
            // The popover is anchored on the button's frame within this view.
            _popOver.PresentFromRect(button.Frame, View, UIPopoverArrowDirection.Unknown, true);
        }

        private void HandleAppUpgradeRequired(object sender, Session.AppUpgradeEventArgs e)
        {
            InvokeOnMainThread(() =>
            {
                ManagePanelVisibility(true);
                // Shows the running and required version; the button goes back to Login and the
                // checking line is removed.
                UpdateSessionStatus(string.Format(R.SouceGet("login_updateapp_message"), Device.AppVersion, e.Info.Version));
                UpdateBtnActionVisual(BtnActionType.Login);
                RemoveStatusMessage(string.Format(R.SouceGet("login_checking_version"), Device.AppVersion));
            });
        }

        private void CheckForUpdates()
        {
            // Remove-then-add keeps exactly one subscription across repeated checks.
            Session.AppUpgradeRequired -= HandleAppUpgradeRequired;
            Session.AppUpgradeRequired += HandleAppUpgradeRequired;

            // This line is removed later by rebuilding the same formatted text, so both must use
            // the same format and version.
            UpdateSessionStatus(string.Format(R.SouceGet("login_checking_version"), Device.AppVersion));
            // The panel is hidden while the check runs off the main thread.
            ManagePanelVisibility(false);
            // GetLatestVersion runs on a pool thread; CompleteUpdateCheck marshals its UI work
            // back.
            System.Threading.Tasks.Task.Run(() => CompleteUpdateCheck(GetLatestVersion()));
        }

        private void CompleteUpdateCheck(UpdateCheckResult result)
        {
            var needsUpdate = result.Version != Device.AppVersion;

            InvokeOnMainThread(
                 () =>
                 {
                     _forceUpdate = result.ForceUpdate;
                     if (needsUpdate)
                     {
                         // Cleared so a later check does not go on into login by itself.
                         _updateCheckButton = false;
                         _newVersion = result.Version;
                         _updateUrl = result.Url;
                         UpdateSessionStatus(R.SouceGet("login_update_available"));
                         ManagePanelVisibility(true);
                         // The button turns to Update, so the next tap opens _updateUrl.
                         UpdateBtnActionVisual(BtnActionType.Update);

                         RemoveStatusMessage(string.Format(R.SouceGet("login_checking_version"), Device.AppVersion));
                     }
                     else
                     {
                         Logger.Info("UpdateCheck", "Up To Date");

                         // Navigation info is refreshed only when a route is known.
                         if (Session.CurrentRouteId != UnknownId)
                             NavigationManager.UpdateNavigationInfo();

                         // Continues into login only when the check came from the Login button.
                         if (_updateCheckButton)
                         {
                             StartLogin();
                         }
                         else
                         {
                             ManagePanelVisibility(true); // Stopped from opening login screen
                         }
                     }
                 });
        }

        private void StartLogin()
        {
            InvokeOnMainThread(() =>
            {
                UpdateSessionStatus(string.Format(R.SouceGet("login_checking_version"), Device.AppVersion));

                // Without a server URL the menu opens from btnMenu with an alert, and the panel is
                // shown again.
                if (string.IsNullOrEmpty(ConfigManager.Instance.Configs.CurrentServerUrl))
                {
                    Logger.Info(LogSource, "Server Settings Missing");
                    BtnMenuTouchUpInside(btnMenu, null);
                    AppDelegateCommon.SharedInstance.ShowAlert(R.SouceGet("login_credentials_info_title"), R.SouceGet("login_serveractions_popover"), R.SouceGet("option_ok"));
                }
                else
                {
                    DoLogin();
                    // Returning skips showing the panel, which stays hidden while the login runs.
                    return;
                }

                ManagePanelVisibility(true);

            });
        }

        /// <summary>
        ///     Customer Login Feature!
        /// </summary>
        private void DoLogin()
        {
            // Without a device ID the ID request runs instead of a login.
            if (string.IsNullOrEmpty(ConfigManager.Instance.Configs.DeviceId))
            {
                StartDeviceIDReceiveProccess();
            }
            else
            {
                var mode = LicenseFeature(ConfigManager.Instance.Configs.DeviceId);
                // The fields are disabled before the mode is checked.
                ChangeInputFieldsState(false);
                // Both licence modes run the same login; any other mode leaves the fields
                // disabled.
                if (mode == LicenseMode.None) // Enable Customer LogIn 
                {
                    CreateSessionAndLogin();
                }
                else if (mode == LicenseMode.Standard) // Enable Device Login
                {
                    CreateSessionAndLogin();
                }
            }
        }

        private void CreateSessionAndLogin()
        {
            // Changed IDs mark the session as manually initiated (not restored).
            if (txtTruckID.Text != Session.LoginInfo?.TruckNo || txtDriverID.Text != Session.DriverId)
                Session.Restoring = false;

            // The start is truncated to midnight, and the UTC end is start plus Duration.
            Session.StartTime = DateTime.Now.Date;

            // Local midnight converted to UTC, e.g. midnight at UTC+2 becomes 22:00 UTC on the
            // previous day.
            Session.StartTimeUtc = Session.StartTime.ToUniversalTime();
            // The UTC end is the UTC start plus Session.Duration.
            Session.EndTimeUtc = Session.StartTimeUtc.Add(Session.Duration);
            // The run is for today: the event date is truncated to midnight.
            var user = new DeviceLoginInfo
            {
                Id = ConfigManager.Instance.Configs.DeviceId,
                TruckNo = txtTruckID.Text,
                DriverId = txtDriverID.Text,
                EventDate = Session.StartTime
            };
            // The IDs are kept for the next start (LoadPreviousLoginInfo).
            _loginInfo = new LoginInfo { DeviceId = user.Id };
            _loginInfo.DeviceInfo.Add(user);
            // The file is written before the login starts, so the IDs are kept even if the login
            // fails.
            _loginInfo.SaveToFile(LastLoginInfoFileName, false);
            // Removing before adding keeps a single subscription across repeated logins.
            Session.StatusUpdated -= HandleLoginStatusUpdated;
            Session.StatusUpdated += HandleLoginStatusUpdated;
            // The same remove-then-add keeps one route handler across repeated logins.
            Session.MultipleRouteFounded -= HandleSessionMultipleRouteFounded;
            Session.MultipleRouteFounded += HandleSessionMultipleRouteFounded;
            // Outcomes arrive later through HandleLoginStatusUpdated and, for several routes,
            // HandleSessionMultipleRouteFounded.
            Session.StartLogIn(user);
        }
        #endregion

        /// <summary>
        /// Called with the text of the truck or driver field; it returns at once without text or a
        /// server URL.
        /// </summary>
        public async void ReceiveStickAlerts(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) || string.IsNullOrEmpty(ConfigManager.Instance.Configs.CurrentServerUrl))
                return;

            var serverType = Device.ServerType;
            // Alerts are fetched only from the conventional and MOM back offices.
            if (serverType != ServerType.ClearAfvalris && serverType != ServerType.Mom)
                return;

            var notes = await Session.ReceiveStickyNotes(deviceId);
            // The blocked state is checked again after each note.
            foreach (var note in notes)
            {
                ProcessStickyNote(note);
                ProcessDeviceBlocked(Session.DeviceBlocked, "");
            }

            // The panel is then hidden on a phone and shown on a tablet.
            _receivedStickNotes = true;
            ManagePanelVisibility(!UserInterfaceIdiomIsPhone);
            UpdateButtons();
        }

        private void ShowMenuOption(object sender, HomeMenuOption option)
        {
            var menuOption = GetMenuOptions().FirstOrDefault(m => m.Option == option);
            // Popup is the fallback for options that the switch does not map.
            var kind = ViewKind.Popup;
            // menuOption is null for unmatched titles, so this throws.
            switch (menuOption.Option)
            {
                case HomeMenuOption.About:
                    kind = ViewKind.SimpleText;
                    break;
                case HomeMenuOption.Copyright:
                    kind = ViewKind.SimpleText;
                    break;
                case HomeMenuOption.ReleaseNote:
                    kind = ViewKind.Webview;
                    break;
                case HomeMenuOption.FeedBack:
                    kind = ViewKind.FeedBack;
                    break;
            }
            var isPhone = UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone;

            // The banner is hidden only for web pages on a phone.
            imgBanner.Hidden = kind == ViewKind.Webview && isPhone;

            UIKit.UIViewController content = null;

            switch (kind)
            {
                case ViewKind.SimpleText:
                    content = new SimpleTextViewController(menuOption.Title, Device.ApplicationName);
                    content.View.BackgroundColor = Configurator.BannerColor;
                    break;
                case ViewKind.Webview:
                    {
                        // Release notes open ReleaseNotesAddres; any other web page opens
                        // DalvariaContactUrl.
                        var url = menuOption.Option == HomeMenuOption.ReleaseNote
                                      ? ReleaseNotesAddres
                                      : DalvariaContactUrl;
                        // The settings controller is read-only: hidden settings are not shown and
                        // the active setting cannot be edited.
                        var settingsController = new SettingsController(ConfigManager.Instance.Configs, true)
                        {
                            ShowHiddenSettings = false,
                            ActiveSettingEditableState = ActiveSettingEditableState.Disabled
                        };
                        content = new WebViewController<SettingsController>(url, settingsController, false)
                        {
                            Title = menuOption.Title
                        };
                    }
                    break;
                case ViewKind.FeedBack:
                    content = new AppFeedbackViewController(Session) { Title = menuOption.Title };
                    content.View.BackgroundColor = Configurator.BannerColor;
                    break;
            }

            var nav = new UINavigationController(content);
            nav.NavigationBar.BackgroundColor = Configurator.BannerColor;
            nav.NavigationBar.TitleTextAttributes = new UIStringAttributes
            {
                Font = Configurator.DefaultFontBold,
                BackgroundColor = Configurator.BannerColor,
                ForegroundColor = UIColor.White
            };

            // Release notes get a share button that opens a sheet; other pages get Done, which
            // closes them.
            nav.TopViewController.NavigationItem.LeftBarButtonItem = new UIBarButtonItem(
                menuOption.Option == HomeMenuOption.ReleaseNote ? UIBarButtonSystemItem.Action : UIBarButtonSystemItem.Done,
                (s, e) =>
                {
                    if (menuOption.Option == HomeMenuOption.ReleaseNote)
                    {
                        DismissPopOverOrModalView();

                        // Cancel is at index 0, the browser at 1 and email at 2, which the switch
                        // below relies on.
                        var actionSheet = new UIActionSheet("Release Notes", null, R.SouceGet("option_cancel"), null,
                                                            new[]
                                                                {
                                                                    R.SouceGet("action_open_safary"),
                                                                    R.SouceGet("action_send_email")
                                                                });
                        actionSheet.Clicked += (s1, e1) =>
                        {
                            DismissPopOverOrModalView();

                            switch (e1.ButtonIndex)
                            {
                                case 1:
                                    // On a tablet the page is shown again in a popover; on a phone
                                    // the release notes open in the browser.
                                    if (!UserInterfaceIdiomIsPhone)
                                    {
                                        var popover = new UIPopoverController(nav)
                                        {
                                            PopoverContentSize = new CGSize(600f, 480f),
                                            Delegate = new PopoverDelegate()
                                        };
                                        popover.PresentFromBarButtonItem((UIBarButtonItem)s, UIPopoverArrowDirection.Unknown, true);
                                    }
                                    else
                                    {
                                        UIApplication.SharedApplication.OpenUrl(new NSUrl(ReleaseNotesAddres));
                                    }
                                    break;
                                case 2:
                                    // The email choice opens a popup with the release notes
                                    // address, anchored on the tapped button.
                                    var popover1 = new UIPopoverController(new SendReleaseNotePopUp(ReleaseNotesAddres))
                                    {
                                        PopoverContentSize = new CGSize(320f, 0f),
                                        Delegate = new PopoverDelegate()
                                    };
                                    popover1.PresentFromBarButtonItem((UIBarButtonItem)s, UIPopoverArrowDirection.Unknown, true);
                                    break;
                            }
                        };
                        actionSheet.ShowFromBarButtonItem((UIBarButtonItem)s, true);
                    }
                    else
                    {
                        DismissPopOverOrModalView();
                    }
                });

            // The page shows from the menu's button in a popover on an iPad, else over the screen.
            if (!UserInterfaceIdiomIsPhone && sender is UIBarButtonItem)
            {
                var popover = new UIPopoverController(nav)
                {
                    PopoverContentSize = new CGSize(600f, 480f),
                    Delegate = new PopoverDelegate()
                };
                popover.PresentFromBarButtonItem((UIBarButtonItem)sender, UIPopoverArrowDirection.Unknown, true);

            }
            else
            {
                // Otherwise the page is presented full screen by this controller.
                PresentViewController(nav, true, null);
            }

        }

        public static string ReleaseNotesAddres
        {
            get
            {
                // Built from the current server URL and the application identifier with
                // ReleaseNotesUrl.
                return string.Format(ReleaseNotesUrl, ConfigManager.Instance.Configs.CurrentServerUrl, Device.ApplicationIdentifier);
            }
        }

        /// <summary>
        /// Outlets are connected by name from the interface file; the outlet properties below are
        /// declared the same way.
        /// </summary>
        [Outlet]
        UIButton btnAction { get; set; }

        [Outlet]
        UIButton btnChkBox { get; set; }

        [Outlet]
        UIButton btnMenu { get; set; }

        [Outlet]
        UIImageView imgBanner { get; set; }

        [Outlet]
        UIImageView imgLogoSmall { get; set; }

        [Outlet]
        UILabel lblAppName { get; set; }

        [Outlet]
        UILabel lbliOSVersion { get; set; }

        [Outlet]
        UILabel lblRecover { get; set; }

        [Outlet]
        UILabel lblServerType { get; set; }

        [Outlet]
        UITableView tvStatus { get; set; }

        [Outlet]
        UITextField tx { get; set; }

        [Outlet]
        UITextField txtDriverID { get; set; }

        [Outlet]
        UITextField txtTruckID { get; set; }

        void ReleaseDesignerOutlets()
        {
        }

        #region Inner Classes
        /// <summary>
        /// Pairs a menu title with its option; ShowMenuOption uses the title as the page title.
        /// </summary>
        class MenuOption
        {
            public MenuOption(string title, HomeMenuOption option)
            {
                Title = title;
                Option = option;
            }

            public string Title { get; }

            public HomeMenuOption Option { get; }
        }

        enum HomeMenuOption
        {
            Cancel,
            About,
            Copyright,
            ReleaseNote,
            FeedBack,
            RemoveSession,
            CopySettings
        }
        #endregion
    }
}
