// Stand-in for Xamarin.iOS: MessageUI's message composer and its result.
using System;
using UIKit;

namespace MessageUI
{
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
