// Stand-in for Xamarin.iOS: MessageUI's mail form (MFMailComposeViewController) and text message form: nothing is
// sent; the mail form keeps its recipients, subject, body and attachments, and prints one line when it is shown.
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

namespace MessageUI
{
	public enum MFMailComposeResult { Cancelled, Saved, Sent, Failed }

	public partial class MFComposeResultEventArgs : EventArgs
	{
		public MFComposeResultEventArgs(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) { Controller = controller; Result = result; Error = error; }
		public MFMailComposeViewController Controller { get; }
		public MFMailComposeResult Result { get; }
		public NSError Error { get; }
	}

	/// <summary>One file added to the mail.</summary>
	public class MFMailAttachment
	{
		public NSData Data { get; set; }
		public string MimeType { get; set; }
		public string FileName { get; set; }
	}

	public partial class MFMailComposeViewController : UINavigationController
	{

		public string[] ToRecipients { get; private set; } = new string[0];
		public string Subject { get; private set; }
		public string Body { get; private set; }
		public bool IsHtml { get; private set; }
		public List<MFMailAttachment> Attachments { get; } = new List<MFMailAttachment>();

		public void SetToRecipients(string[] recipients) => ToRecipients = recipients ?? new string[0];
		public void SetSubject(string subject) => Subject = subject;
		public void SetMessageBody(string body, bool isHtml) { Body = body; IsHtml = isHtml; }
		public void AddAttachmentData(NSData attachment, string mimeType, string fileName) =>
			Attachments.Add(new MFMailAttachment { Data = attachment, MimeType = mimeType, FileName = fileName });

		public event EventHandler<MFComposeResultEventArgs> Finished;

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			Console.WriteLine("[mail] to " + string.Join(", ", ToRecipients) + ": \"" + Subject + "\", " + Attachments.Count + " attachment(s)");
		}

		/// <summary>Ends the form, as the user sending or cancelling would.</summary>
		public void Finish(MFMailComposeResult result) => Finished?.Invoke(this, new MFComposeResultEventArgs(this, result, null));
	}

	public enum MessageComposeResult { Cancelled, Sent, Failed }

	public partial class MFMessageComposeResultEventArgs : EventArgs
	{
		public MFMessageComposeResultEventArgs(MFMessageComposeViewController controller, MessageComposeResult result) { Controller = controller; Result = result; }
		public MFMessageComposeViewController Controller { get; }
		public MessageComposeResult Result { get; }
	}

	/// <summary>The text message form: the stand-in device sends no text unless a setting says it can.</summary>
	public partial class MFMessageComposeViewController : UIViewController
	{
		public static bool CanSendText { get; set; }

		public string[] Recipients { get; set; }
		public string Body { get; set; }

		public event EventHandler<MFMessageComposeResultEventArgs> Finished;

		/// <summary>Ends the form, as the user sending or cancelling would.</summary>
		public void Finish(MessageComposeResult result) => Finished?.Invoke(this, new MFMessageComposeResultEventArgs(this, result));
	}
}
