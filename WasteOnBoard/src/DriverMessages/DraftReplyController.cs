using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.DriverMessages
{
	/// <summary>
	/// The driver writes a reply to the dispatcher about a site; Send adds it to the session's
	/// driver messages.
	/// </summary>
	[Register("DraftReplyController")]
	public class DraftReplyController : UIViewController
	{
		UITextView m_text;

		public DriverMessageData DriverMessage { get; set; }

		/// <summary>
		/// Called after sending or cancelling; returning true means the caller closed the screen.
		/// </summary>
		public Func<UIViewController, bool> CustomAction { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			Title = DriverMessage.SiteName;
			m_text = new UITextView(View.Bounds);
			View.AddSubview(m_text);
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, (s, e) => Close());
			NavigationItem.RightBarButtonItem = new UIBarButtonItem(TextConstants.GetText("DRIVER_MESSAGE_REPLY"), UIBarButtonItemStyle.Done, (s, e) => Send());
		}

		public string Text
		{
			get { return m_text.Text; }
			set { m_text.Text = value; }
		}

		void Send()
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			if (session != null && !string.IsNullOrWhiteSpace(m_text.Text))
				session.SendDriverMessageToDispatcher(true, null, DriverMessage.Compose(m_text.Text));
			Close();
		}

		void Close()
		{
			if (CustomAction == null || !CustomAction(this))
				DismissViewController(true, null);
		}
	}
}
