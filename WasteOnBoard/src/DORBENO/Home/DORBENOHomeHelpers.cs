using System;
using System.IO;
using UIKit;

namespace WasteOnBoard.DORBENO.Home
{
	public static class ControllerExtensions
	{
		/// <summary>
		/// The controller of the selected tab (the split view's master on iPad), or the window's root.
		/// </summary>
		public static UIViewController SelectedController
		{
			get
			{
				var window = AppDelegateCommon.SharedInstance == null ? null : AppDelegateCommon.SharedInstance.Window;
				var root = window == null ? null : window.RootViewController;
				var split = root as UISplitViewController;
				if (split != null && split.ViewControllers.Length > 0)
					root = split.ViewControllers[0];
				var tabs = root as UITabBarController;
				return tabs != null ? tabs.SelectedViewController : root;
			}
		}

		/// <summary>False keeps the screen awake.</summary>
		public static void EnableAutoLock (this UIViewController controller, bool autoLock)
		{
			controller.InvokeOnMainThread (() => UIApplication.SharedApplication.IdleTimerDisabled = !autoLock);
		}
	}

	/// <summary>
	/// Documents are the jobs' online attachments: their lists are asked from the back office.
	/// </summary>
	public static class FileDownloader
	{
		public static void DownloadDocuments (ApplicationContext context, DateTime started)
		{
			context.Logger.Write ("Downloading the documents of " + context.Session.Jobs.Count + " jobs at " + started, "FileDownloader");
			foreach (var job in context.Session.Jobs)
				context.Session.GetOnlineAttachmentListAsync (job, false, null);
		}
	}

	public static class InstructionActions
	{
		public static string UIStringExtractor (UICancelStruct text)
		{
			return text.Text;
		}

		public static void ShowGenericExceptionError ()
		{
			AppDelegateCommon.SharedInstance.ShowAlert ("Error", "Something went wrong, please try again.", "OK");
		}
	}

	/// <summary>A button text and the group of texts it belongs to.</summary>
	public struct UICancelStruct
	{
		public UICancelStruct (string group, string text)
		{
			Group = group;
			Text = text;
		}

		public string Group;
		public string Text;
	}

	/// <summary>Records whether the driver confirmed.</summary>
	public class AlertActionDelegate
	{
		public bool Confirmed { get; set; }
	}

	/// <summary>Tells the confirming button (the one after Cancel) from the others.</summary>
	public class AlertCancelDisplayDelegate
	{
		public bool ConfirmationSettingHandler (nint buttonIndex, AlertActionDelegate action)
		{
			action.Confirmed = buttonIndex == 1;
			return action.Confirmed;
		}
	}

	/// <summary>An alert with a cancel button and one action button.</summary>
	public class AlertCancelOperations
	{
		readonly string _title, _message, _actionTitle;

		public AlertCancelOperations (string title, string message, string actionTitle)
		{
			_title = title;
			_message = message;
			_actionTitle = actionTitle;
			AlertCancelDisplayDelegateType = new AlertCancelDisplayDelegate ();
		}

		public AlertCancelDisplayDelegate AlertCancelDisplayDelegateType { get; private set; }

		public void ShowMessageWithCancel (string cancelTitle, Action<nint> clicked)
		{
			var alert = new UIAlertView (_title, _message, null, cancelTitle, _actionTitle);
			alert.Clicked += (sender, e) => clicked (e.ButtonIndex);
			alert.Show ();
		}
	}

	/// <summary>Files the app keeps under Documents beside the sessions' folders.</summary>
	public static class _InsertedDocuments
	{
		static string DocumentsPath { get { return Path.Combine (Directory.GetCurrentDirectory (), "..", "Documents"); } }

		/// <summary>Deletes the transaction summaries kept in the Documents folder above a session's folder.</summary>
		public static void RemoveTransactionSummaryFromRootFolder (string sessionFolder)
		{
			var root = Path.GetDirectoryName (Path.GetFullPath (sessionFolder));
			foreach (var file in Directory.GetFiles (root, "TransactionSummary*"))
				File.Delete (file);
		}

		public static void DeleteInstructionsFolder ()
		{
			var folder = Path.Combine (DocumentsPath, "Instructions");
			if (Directory.Exists (folder))
				Directory.Delete (folder, true);
		}
	}
}
