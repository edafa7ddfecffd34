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
		}

		internal static string AppStartSheme { get; }

		internal static string CopySettingSheme { get; }

		/// <summary>
		/// Other views reach the app's alerts and progress display through this single instance.
		/// </summary>
		internal static AppDelegateCommon SharedInstance { get; private set; }

		public override void WillTerminate (UIApplication application)
		{
		}

		private static void EnableCrashReporting ()
		{
		}

		private static void EnableCrashReportingUnsafe ()
		{
		}

		public override void OnActivated (UIApplication application)
		{
		}

		private void ProcessDeeplink (string input)
		{
		}

		public override void DidEnterBackground (UIApplication application)
		{
		}

		private void HandleDeviceCurrentGpsTrackChanged (object sender, EventArgs e)
		{
		}

		protected virtual void OnCurrentGpsTrackChanged ()
		{
		}

		protected internal virtual void ProcessInternalDeeplink (string deeplink)
		{
		}

		public Session Session
		{
			get { return _session; }
			set
			{
				_session = value;
			}
		}

		public ILicenseSession LicenseSession
		{
			set
			{
			}
		}

		private void HandleLicenseVerificationFailure (string message)
		{
		}

		protected virtual void HandleConnectionStatusChanged (object sender, EventArgs e)
		{
		}

		protected virtual void OnSessionChanged ()
		{
		}

		protected virtual void UpdateViews ()
		{
		}

		private void SessionStatusUpdated (object sender, StatusChangedEventArgs e)
		{
		}

		private void HandleSessionJobRemoteUpdateRequested (object sender, EventArgs e)
		{
		}

		private void ShowJobOperationListWindow ()
		{
		}

		private void HandleClosingOperationList (object sender, EventArgs e)
		{
		}

		public void TrackView (string viewName)
		{
		}

		public void TrackEvent (string category, string action, string label, int value)
		{
		}

		public void ShowAlertSheet (UIAlertController alert, UIView target)
		{
		}

		public void ShowAlertSheet (UIAlertController alert, UIView target, CGRect frame)
		{
		}

		public void ShowAlertSheet (AlertViewModel avm, UIView target)
		{
		}

		public void ShowAlertSheet (AlertViewModel avm, UIView target, CGRect frame)
		{
		}

		public void ShowAlert (string title, string message, string ok)
		{
		}

		public void ShowAlert (string title, string message, string ok, params object[] args)
		{
		}

		public void ShowAlert (AlertViewModel alertViewModel, bool useAlert)
		{
		}

		public void ShowAlert (AlertViewModel alertViewModel)
		{
		}

		public override void ReceivedLocalNotification (UIApplication application, UILocalNotification notification)
		{
		}

		public void ShowAlert (UIViewController alert)
		{
		}

		public virtual void ShowBlockingPopup (string text, bool enableButton)
		{
		}

		public virtual void ShowBlockingPopup (List<UIView> cards, bool enableButton, bool enableTracking)
		{
		}

		public virtual void ShowBlockingPopup (UIViewController controller)
		{
		}

		public virtual void ShowLoginScreen (string msg)
		{
		}

		public virtual void PushMessageToLoginScreen (string msg)
		{
		}

		internal void ChangeRootview (UIWindow window, UIViewController newView, UIViewAnimationOptions options)
		{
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
		}

		/// <summary>
		/// A process value of -1 is the default used when no progress value is given.
		/// </summary>
		internal void ShowProgressBarSafe (string title, ProgressHUD.MaskType mask, float process = -1f)
		{
		}

		internal void RemoveProgressBarSafe ()
		{
		}

		internal void GetCameraPermission ()
		{
		}

		internal void RegisterNotification ()
		{
		}
	}
}
