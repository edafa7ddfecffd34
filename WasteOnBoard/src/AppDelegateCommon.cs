using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Foundation;
using UIKit;
using CoreGraphics;
using BigTed;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.Interfaces;
using WasteOnBoard.JobOperationList;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard
{
	[Register ("AppDelegateCommon")]
	public class AppDelegateCommon : UIApplicationDelegate, IApplication, IAlert
	{
		/// <summary>
		/// These strings are the names of deeplink targets, and the parts of a deeplink are
		/// separated by '/'.
		/// </summary>
		internal const string EmptyLink = "nolinking";
		internal const string HomeTab = "home";
		internal const string OrdersTab = "orders";
		internal const string DisposalTab = "disposal";
		internal const string ActivityTab = "activities";
		internal const string ChatTab = "chat";
		internal const string FeedBackTab = "feedback";
		internal const string LoginScreen = "loginscreen";
		internal const char DeeplinkParamseparator = '/';
		public const string SessionTimeOut = "sessiontimeout";
		private const string LogSource = "AppDelegateCommon";
		private const string ExpiredMessage = "Your login has expired. Please log in again.";

		/// <summary>
		/// Read-only and always false, so tracking stays off in this build.
		/// </summary>
		internal static readonly bool AllowTracking = false;

		private static bool _testFlightInited;
		private ILicenseSession _licenseSession;
		private OperationListViewController _operationList;
		private Session _session;

		/// <summary>
		/// The values are the signal numbers that get passed straight to the native sigaction call.
		/// </summary>
		internal enum Signal
		{
			SIGBUS = 10,
			SIGSEGV = 11,
		}

		[DllImport ("libc", EntryPoint = "sigaction")]
		private static extern int sigaction (Signal sig, IntPtr act, IntPtr oact);

		public AppDelegateCommon ()
		{
			SharedInstance = this;
			// The app logs into its log store from the start (Logger's database under the documents).
			Logger.Init ();
			// A broadcast from the back office is shown as the broadcast feature says.
			MessageProcessing.BroadCast = new DORBENO.MomServer.BroadCastFeature ();
			// The settings bundle's defaults are written on the first start only (they replace
			// what is stored), so the settings changed later are kept.
			if (!CommonUtilSettings.Default.AppStarted) {
				IOSSettings.RegisterDefaultsFromSettingsBundle ();
				CommonUtilSettings.Default.AppStarted = true;
				CommonUtilSettings.Default.Save ();
			}
			ConfigManager.Instance.GetValuesFromIosUserSettings ();
			// The sessions are kept in the app's documents; the index is read at launch, so the
			// login screen can tell whether the last session ended without its log off.
			SessionManager.Instance.LocalDataPath = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments), "Sessions");
			SessionManager.Instance.Load (true);
			Device.CurrentGpsTrackChanged += HandleDeviceCurrentGpsTrackChanged;
			// The device's GPS reaches the model; its tracks are kept with the app's documents.
			Device.LocationProvider = new MonoTouchLocationProvider ();
			Device.DataPath = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
			Device.GpsTrackingEnabled = true;
		}

		internal static string AppStartSheme { get; }

		internal static string CopySettingSheme { get; }

		/// <summary>
		/// Other views reach the app's alerts and progress display through this single instance.
		/// </summary>
		internal static AppDelegateCommon SharedInstance { get; private set; }

		/// <summary>
		/// The track being recorded ends and joins the saved tracks; the session's last save is written.
		/// </summary>
		public override void WillTerminate (UIApplication application)
		{
			if (Device.GpsRecorder != null && Device.GpsRecorder.IsRecording)
				Device.GpsRecorder.Stop ();
			SessionManager.Instance.FlushPendingSave ();
		}

		private static void EnableCrashReporting ()
		{
		}

		private static void EnableCrashReportingUnsafe ()
		{
		}

		/// <summary>
		/// The settings changed in the device's Settings app while the app was away are taken up.
		/// </summary>
		public override void OnActivated (UIApplication application)
		{
			ConfigManager.Instance.GetValuesFromIosUserSettings ();
		}

		/// <summary>
		/// The URL the app is opened with is a link into it: what follows its scheme names the screen
		/// ("app://orders" gives "orders").
		/// </summary>
		public override bool OpenUrl (UIApplication app, NSUrl url, NSDictionary options)
		{
			ProcessDeeplink (url.AbsoluteString);
			return true;
		}

		private void ProcessDeeplink (string input)
		{
			var start = input.IndexOf ("://", StringComparison.Ordinal);
			var deeplink = (start < 0 ? input : input.Substring (start + 3)).Trim (DeeplinkParamseparator);
			if (deeplink.Length > 0 && deeplink != EmptyLink)
				InvokeOnMainThread (() => ProcessInternalDeeplink (deeplink));
		}

		/// <summary>
		/// iOS may end the app while it is away without telling it, so the session in use is written now;
		/// the GPS recorder goes on recording.
		/// </summary>
		public override void DidEnterBackground (UIApplication application)
		{
			if (_session != null && _session.IsCrashed)
				SessionManager.Instance.SaveSession (_session);
			SessionManager.Instance.FlushPendingSave ();
		}

		private void HandleDeviceCurrentGpsTrackChanged (object sender, EventArgs e)
		{
			BeginInvokeOnMainThread (OnCurrentGpsTrackChanged);
		}

		protected virtual void OnCurrentGpsTrackChanged ()
		{
		}

		/// <summary>
		/// The link's first part names the screen: the login screen here (after a session time-out with
		/// its message), the tabs in the delegates that have them.
		/// </summary>
		protected internal virtual void ProcessInternalDeeplink (string deeplink)
		{
			var target = deeplink.Split (DeeplinkParamseparator) [0];
			if (target == LoginScreen || target == SessionTimeOut)
				ShowLoginScreen (target == SessionTimeOut ? TextConstants.GetText (ExpiredMessage) : null);
			else
				Logger.Info (LogSource, "No screen for the link " + deeplink);
		}

		public Session Session
		{
			get { return _session; }
			set
			{
				AttachSession (value);
				OnSessionChanged ();
			}
		}

		private void AttachSession (Session value)
		{
			if (_session != null) {
				_session.StatusUpdated -= SessionStatusUpdated;
				_session.JobRemoteUpdateRequested -= HandleSessionJobRemoteUpdateRequested;
				_session.ConnectionStatusChanged -= HandleConnectionStatusChanged;
			}
			_session = value;
			if (_session != null) {
				_session.StatusUpdated += SessionStatusUpdated;
				_session.JobRemoteUpdateRequested += HandleSessionJobRemoteUpdateRequested;
				_session.ConnectionStatusChanged += HandleConnectionStatusChanged;
				// A held refusal stops a session made elsewhere too (the older login form's).
				if (_licenseRefusal != null)
					StopRefusedSession (_session);
			}
		}

		/// <summary>
		/// Moves a delegate's job list, chat and remote update handlers from the session it wired
		/// last to the current one (either may be null).
		/// </summary>
		protected static void MoveSessionHandlers (Session from, Session to, EventHandler informJobList, EventHandler updateUnreadChat, EventHandler remoteUpdateUnreadCountChanged)
		{
			if (from != null) {
				from.InformJobList -= informJobList;
				from.UpdateUnreadChat -= updateUnreadChat;
				from.RemoteUpdateUnreadCountChanged -= remoteUpdateUnreadCountChanged;
			}
			if (to != null) {
				to.InformJobList += informJobList;
				to.UpdateUnreadChat += updateUnreadChat;
				to.RemoteUpdateUnreadCountChanged += remoteUpdateUnreadCountChanged;
			}
		}

		/// <summary>
		/// The session as the subclasses name it.
		/// </summary>
		protected Session session
		{
			get { return _session; }
		}

		public ILicenseSession LicenseSession
		{
			get { return _licenseSession; }
			set
			{
				_licenseSession = value;
			}
		}

		/// <summary>
		/// The GPS track being recorded now, told to the track screens.
		/// </summary>
		protected Track CurrentGpsTrack
		{
			get { return Device.GpsRecorder?.Track; }
		}

		/// <summary>
		/// The text of the message laid over the screens; null when there is none.
		/// </summary>
		protected string OverlayMsg { get; set; }

		/// <summary>
		/// The controller on top of the window's root, which presents the app's alerts and popups.
		/// </summary>
		internal UIViewController TopController
		{
			get {
				var top = Window?.RootViewController;
				while (top?.PresentedViewController != null)
					top = top.PresentedViewController;
				return top;
			}
		}

		protected void PresentViewController (UIViewController controller, bool animated, Action completionHandler)
		{
			TopController?.PresentViewController (controller, animated, completionHandler);
		}

		/// <summary>
		/// Closes the information popup when it is the one on top.
		/// </summary>
		protected void DismissInformationView ()
		{
			DismissTop<UIAlertController> ();
		}

		/// <summary>
		/// Closes the downloading message: it is the progress display.
		/// </summary>
		protected void DismissDownloadingMsgView ()
		{
			RemoveProgressBarSafe ();
		}

		/// <summary>
		/// Closes the job operation list that asks to pick a job, if it is open.
		/// </summary>
		protected void DismissPickJobPopup (bool animated)
		{
			if (_operationList != null && _operationList.PresentingViewController != null)
				_operationList.DismissViewController (animated, null);
		}

		protected void HideBtProgressHud ()
		{
			RemoveProgressBarSafe ();
		}

		private void DismissTop<T> () where T : UIViewController
		{
			var top = TopController;
			if (top is T && top.PresentingViewController != null)
				top.DismissViewController (false, null);
		}

		/// <summary>
		/// The licence server's refusal, kept until it answers that the licence holds.
		/// </summary>
		private string _licenseRefusal;

		/// <summary>
		/// The app's session, made at launch over the DCS back office the configuration names (server
		/// type, its URL, device ID), with the features the configuration turns on: the update check,
		/// and the licence check for the system it names. The login screen shows it; the other screens
		/// get it when the log-on succeeds.
		/// </summary>
		protected void CreateSession ()
		{
			var configs = ConfigManager.Instance.Configs;
			Device.AppVersion = typeof (AppDelegateCommon).Assembly.GetName ().Version.ToString ();
			Device.ApplicationName = typeof (AppDelegateCommon).Assembly.GetName ().Name;
			Device.ServerType = configs.SelectedServer;
			Device.SessionType = SessionType.Soap;
			AttachSession (new Session (new SessionDal (configs.SelectedServer, configs.CurrentServerUrl, configs.DeviceId)) {
				ServerType = configs.SelectedServer,
				// the jobs' pictures and voice notes are kept under the documents folder
				AttachmentDataPath = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments),
				// the same back office's fleet services: the trucks to reassign a job to, a job's related
				// jobs and its attachments; the device asks as itself
				FleetManagerSessionDal = new FleetManagerSessionDal {
					ServerUrl = (configs.CurrentServerUrl ?? "").TrimEnd ('/'),
					LoginInfo = new ManagerLoginInfo { MdtId = configs.DeviceId }
				}
			});

			// The update check authenticates the device with the server configured at the time.
			if (configs.AllowCheckForUpdates && !Device.Features.Contains (Feature.UpdateCheck))
				Device.Features.Add (new Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Updates.UpdateCheckFeature (
					() => new SessionDal (configs.SelectedServer, configs.CurrentServerUrl, configs.DeviceId)));
			if (!string.IsNullOrEmpty (configs.SystemId) && !Device.Features.Contains (Feature.LicenseManager))
				Device.Features.Add (new Dalvaria.WasteOnBoard.DataAccess.DirectSoap.LicenseManagement.LicenseManagerFeature ());
			if (Device.Features.Contains (Feature.LicenseManager) && LicenseSession == null) {
				// Until the licence server answers, no answer is held: a log-on is refused as the checks refuse none.
				_licenseRefusal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.LicenseManagement.LicenseManagerFeature.NoResponce;
				LicenseSession = ((LicenseManagerFeature)Device.Features [Feature.LicenseManager]).CreateSession (configs.DeviceId, configs.SystemId, Device.AppVersion,
					e => {
						if (e == null)
							_licenseRefusal = null;
						else
							HandleLicenseVerificationFailure (e.Message);
					});
			}
		}

		/// <summary>
		/// A refused licence stops the session: a log-on is refused with the licence server's answer,
		/// a session already on is logged off and the login screen shows why.
		/// </summary>
		private void HandleLicenseVerificationFailure (string message)
		{
			_licenseRefusal = message;
			if (_session == null)
				return;
			_session.StatusText = message;
			StopRefusedSession (_session);
		}

		private void StopRefusedSession (Session session)
		{
			switch (session.Status) {
			case SessionStatus.LoggingIn:
				session.CancelLogIn ();
				session.SetStatus (SessionStatus.Rejected, _licenseRefusal);
				break;
			case SessionStatus.LoggedIn:
			case SessionStatus.LoginSuccessful:
			case SessionStatus.NotYetKnown:
			case SessionStatus.Running:
			case SessionStatus.Paused:
				session.LogOffAsync (false, true, null, null);
				ShowLoginScreen (_licenseRefusal);
				break;
			}
		}

		/// <summary>
		/// The screens show whether the session reaches the back office.
		/// </summary>
		protected virtual void HandleConnectionStatusChanged (object sender, EventArgs e)
		{
			BeginInvokeOnMainThread (UpdateViews);
		}

		protected virtual void OnSessionChanged ()
		{
		}

		protected virtual void UpdateViews ()
		{
		}

		/// <summary>
		/// The tab that holds the driver's messages (the home: its message section opens the chat)
		/// shows how many of them are unread; none when all are read.
		/// </summary>
		protected void UpdateUnreadMessagesBadge (UIViewController tab)
		{
			BeginInvokeOnMainThread (() => {
				var unread = _session == null ? 0 : _session.DriverMessages.AmountOfUnreadMessage;
				tab.TabBarItem.BadgeValue = unread > 0 ? unread.ToString () : null;
			});
		}

		/// <summary>
		/// A session in use is kept on the device as it changes; a logged off one is marked
		/// finished there. While the licence is refused no log-on goes on. A session the back office
		/// ends (expired) or refuses once it is on sends the driver back to the login screen with why
		/// (a log-on going on shows that itself).
		/// </summary>
		private void SessionStatusUpdated (object sender, StatusChangedEventArgs e)
		{
			var changed = (Session)sender;
			if (e.NewStatus == SessionStatus.LoggedOffSucc)
				SessionManager.Instance.LogOff (changed);
			else if (changed.IsCrashed)
				SessionManager.Instance.SaveSession (changed);
			if (_licenseRefusal != null)
				StopRefusedSession (changed);
			else if ((e.NewStatus == SessionStatus.Expired || e.NewStatus == SessionStatus.Rejected) && e.OldStatus != SessionStatus.LoggingIn && e.OldStatus != SessionStatus.Init)
				ShowLoginScreen (e.Message ?? TextConstants.GetText (ExpiredMessage));
		}

		/// <summary>
		/// The dispatcher's changes wait for the driver's answer: the job operation list shows them.
		/// </summary>
		private void HandleSessionJobRemoteUpdateRequested (object sender, EventArgs e)
		{
			InvokeOnMainThread (ShowJobOperationListWindow);
		}

		/// <summary>
		/// Opens the job operation list over the screen (or shows the new changes in the one open).
		/// </summary>
		private void ShowJobOperationListWindow ()
		{
			if (_session == null)
				return;
			if (_operationList != null && _operationList.PresentingViewController != null) {
				_operationList.ReloadList ();
				return;
			}
			_operationList = new OperationListViewController { Session = _session };
			_operationList.Closing += HandleClosingOperationList;
			PresentViewController (_operationList, true, null);
		}

		private void HandleClosingOperationList (object sender, EventArgs e)
		{
			var list = (OperationListViewController)sender;
			list.Closing -= HandleClosingOperationList;
			DismissPickJobPopup (true);
			_operationList = null;
		}

		public void TrackView (string viewName)
		{
		}

		public void TrackEvent (string category, string action, string label, int value)
		{
		}

		public void ShowAlertSheet (UIAlertController alert, UIView target)
		{
			ShowAlertSheet (alert, target, target?.Bounds ?? CGRect.Empty);
		}

		/// <summary>
		/// The sheet points at the frame of the target view.
		/// </summary>
		public void ShowAlertSheet (UIAlertController alert, UIView target, CGRect frame)
		{
			alert.PopoverPresentationController.SourceView = target;
			alert.PopoverPresentationController.SourceRect = frame;
			ShowAlert (alert);
		}

		public void ShowAlertSheet (AlertViewModel avm, UIView target)
		{
			ShowAlertSheet (CreateAlert (avm, UIAlertControllerStyle.ActionSheet), target);
		}

		public void ShowAlertSheet (AlertViewModel avm, UIView target, CGRect frame)
		{
			ShowAlertSheet (CreateAlert (avm, UIAlertControllerStyle.ActionSheet), target, frame);
		}

		public void ShowAlert (string title, string message, string ok)
		{
			var alert = UIAlertController.Create (title, message, UIAlertControllerStyle.Alert);
			alert.AddAction (UIAlertAction.Create (ok, UIAlertActionStyle.Default, null));
			ShowAlert (alert);
		}

		public void ShowAlert (string title, string message, string ok, params object[] args)
		{
			ShowAlert (title, String.Format (message, args), ok);
		}

		/// <summary>
		/// An alert, or an action sheet over the window when useAlert is false.
		/// </summary>
		public void ShowAlert (AlertViewModel alertViewModel, bool useAlert)
		{
			var alert = CreateAlert (alertViewModel, useAlert ? UIAlertControllerStyle.Alert : UIAlertControllerStyle.ActionSheet);
			if (useAlert)
				ShowAlert (alert);
			else
				ShowAlertSheet (alert, Window);
		}

		public void ShowAlert (AlertViewModel alertViewModel)
		{
			ShowAlert (alertViewModel, true);
		}

		/// <summary>
		/// The cancel button first, then the others in their sequence; a tap runs the button's action.
		/// </summary>
		private static UIAlertController CreateAlert (AlertViewModel avm, UIAlertControllerStyle style)
		{
			var alert = UIAlertController.Create (avm.Title, avm.Message, style);
			var buttons = new List<AlertButton> ();
			if (avm.CancelButton != null)
				buttons.Add (avm.CancelButton);
			if (avm.Buttons != null)
				buttons.AddRange (avm.Buttons.FindAll (b => b != avm.CancelButton));
			buttons.Sort ((a, b) => a.Sequence.CompareTo (b.Sequence));
			foreach (var button in buttons) {
				var click = button.ButtonClick;
				alert.AddAction (UIAlertAction.Create (button.Title,
					button == avm.CancelButton ? UIAlertActionStyle.Cancel : (UIAlertActionStyle) button.ActionStyle,
					action => click?.Invoke ()));
			}
			return alert;
		}

		/// <summary>
		/// A notification that comes while the app is open shows as the app's alert.
		/// </summary>
		public override void ReceivedLocalNotification (UIApplication application, UILocalNotification notification)
		{
			ShowAlert (notification.AlertTitle, notification.AlertBody, AlertViewModel.DefaultOkText);
		}

		public void ShowAlert (UIViewController alert)
		{
			InvokeOnMainThread (() => PresentViewController (alert, true, null));
		}

		/// <summary>
		/// A message that stays until the app closes it; with enableButton the driver can close it.
		/// </summary>
		public virtual void ShowBlockingPopup (string text, bool enableButton)
		{
			var alert = UIAlertController.Create (null, text, UIAlertControllerStyle.Alert);
			if (enableButton)
				alert.AddAction (UIAlertAction.Create (AlertViewModel.DefaultOkText, UIAlertActionStyle.Default, null));
			ShowBlockingPopup (alert);
		}

		public virtual void ShowBlockingPopup (List<UIView> cards, bool enableButton, bool enableTracking)
		{
			var controller = new UICardsViewController ();
			foreach (var card in cards)
				controller.AddCard (card);
			if (enableTracking)
				TrackView (controller.GetType ().Name);
			ShowBlockingPopup (controller);
		}

		public virtual void ShowBlockingPopup (UIViewController controller)
		{
			ShowAlert (controller);
		}

		public virtual void ShowLoginScreen (string msg)
		{
		}

		public virtual void PushMessageToLoginScreen (string msg)
		{
		}

		/// <summary>
		/// Puts the new controller at the root of the window, which shows it.
		/// </summary>
		internal void ChangeRootview (UIWindow window, UIViewController newView, UIViewAnimationOptions options)
		{
			InvokeOnMainThread (() => {
				window.RootViewController = newView;
				window.MakeKeyAndVisible ();
			});
		}

		public virtual void ShowWasteDisposalDetailController (WasteDisposalInformation information)
		{
		}

		public virtual void ShowWasteDisposalDetailController (WasteDisposalInformation information, Action back)
		{
		}

		public virtual void ShowCustomDetailPanel (UICardsDetailViewController controller)
		{
		}

		public virtual void DisableRecover ()
		{
		}

		public virtual void ShowJobDetail (Job job)
		{
		}

		internal virtual void UpdateApplicationBadge (nint value)
		{
		}

		internal void ShowProgressBarSafe ()
		{
			ShowProgressBarSafe (null, ProgressHUD.MaskType.Black);
		}

		/// <summary>
		/// A process value of -1 is the default used when no progress value is given.
		/// </summary>
		internal void ShowProgressBarSafe (string title, ProgressHUD.MaskType mask, float process = -1f)
		{
			InvokeOnMainThread (() => BTProgressHUD.Show (title, process, mask));
		}

		internal void RemoveProgressBarSafe ()
		{
			InvokeOnMainThread (() => BTProgressHUD.Dismiss ());
		}

		internal void GetCameraPermission ()
		{
		}

		internal void RegisterNotification ()
		{
		}
	}
}
