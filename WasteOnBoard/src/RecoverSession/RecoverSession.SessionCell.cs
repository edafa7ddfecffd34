/*
 * A table row for one stored session. Setting SessionInfo stores it and refreshes the labels, and
 * every button action then works on that stored session. Upload resumes the session, email builds
 * the session data off the main thread and opens a mail composer with it, and remove hands the
 * session to SessionManager.
 */
using System;
using UIKit;
using MessageUI;
using Foundation;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.RecoverSession
{
	[Register ("SessionCell")]
	public partial class SessionCell : UITableViewCell
	{
		/// <summary>
		/// The reuse identifier for dequeuing these cells.
		/// </summary>
		public static readonly NSString Key = new NSString ("SessionCell");
		public static readonly UINib Nib;

		#region Constructors

		public SessionCell (IntPtr handle) : base (handle)
		{
		}
		#endregion

		#region Private Actions

		[Action ("DoForceUpload:")]
		void DoForceUpload (NSObject sender)
		{
			// The stored session is joined to its back office again and sends what it still holds.
			m_sessionInfo.Session.Resume (true);
		}

		[Action ("DoSendViaEmail:")]
		void DoSendViaEmail (NSObject sender)
		{
			ShowEmailComposer ();
		}

		private async void ShowEmailComposer ()
		{
			var builder = new SessionDataEmailBuilder (m_sessionInfo);
			// Building runs on a thread-pool task, and the await resumes on the calling context
			// before the composer is created.
			await System.Threading.Tasks.Task.Run (() => builder.Build ());

			var mail = new MFMailComposeViewController ();
			// The mail goes to Device.BugEmailRecipient with the session key in the subject.
			mail.SetToRecipients (new[] { Device.BugEmailRecipient });
			mail.SetSubject ("Session " + m_sessionInfo.SessionKey);
			mail.SetMessageBody (builder.Content, false);
			foreach (var attachment in builder.Attachments)
				mail.AddAttachmentData (NSData.FromArray (attachment.Data), attachment.MimeType, attachment.Filename);
			// The composer dismisses itself when it finishes, whatever the result.
			mail.Finished += (sender, e) => e.Controller.DismissViewController (true, null);
			AppDelegateCommon.SharedInstance.ShowAlert (mail);
		}

		[Action ("DoRemove:")]
		void DoRemove (NSObject sender)
		{
			SessionManager.Instance.RemoveSession (m_sessionInfo);
		}

		#endregion

		#region Public Methods

		private SessionInfo m_sessionInfo;

		public SessionInfo SessionInfo { set {
				m_sessionInfo = value;
				UpdateView ();
			}
		}

		/// <summary>
		/// The session's key, route, run date, status and unsent messages; upload is offered while
		/// messages wait.
		/// </summary>
		public void UpdateView ()
		{
			labKey.Text = m_sessionInfo.SessionKey;
			labRouteNum.Text = m_sessionInfo.RouteNumber;
			// The run date is blank when there is no loaded session or no login date.
			labRunDate.Text = m_sessionInfo.Session == null || m_sessionInfo.Session.LoginDate == null ? "" : m_sessionInfo.Session.LoginDate.Value.ToShortDateString ();
			labStatus.Text = m_sessionInfo.Status.ToString ();
			labUnsentMsg.Text = m_sessionInfo.UnsentMessageCount.ToString ();
			// Upload is enabled only when a session is loaded and at least one message is unsent;
			// a count of 0 disables it.
			btnUpload.Enabled = m_sessionInfo.Session != null && m_sessionInfo.UnsentMessageCount > 0;
		}

		#endregion
	}
}
