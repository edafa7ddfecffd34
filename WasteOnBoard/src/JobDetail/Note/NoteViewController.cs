/*
 * Shows a job note's time and text, with text cut to 100 characters, for display inside
 * NoteTableViewCell. The placeholder text appears when there is no session, job or log.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail.Note
{
	[Register("NoteViewController")]
	public class NoteViewController : UIViewController
	{
		const string ViewName = "AddNote";
		
		public NoteViewController ()
			:base (ViewName, null)
		{
		}

		#region View lifecycle
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}
		
		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
		}
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}

		JobLog noteLog;

		public JobLog NoteLog
		{
			set {
				this.noteLog = value;
				this.UpdateView();
			}
		}

		public void UpdateView()
		{
			// The note shown comes from the value passed to NoteLog, or the shared session's last
			// log when none was passed.
			var session = AppDelegateCommon.SharedInstance.Session;
			if (session != null) {
				var job = session.SelectedJob;
				var log = this.noteLog ?? Util.MyHelper.LastLog;
				if (job != null && log != null) {
					this.labTime.Text = log.EventTime.ToString("g");
					// Example: a 150-character message shows its first 100 characters plus "...";
					// one of exactly 100 is shown whole.
					this.labNoteText.Text = log.Message.Length > 100 ? log.Message.Substring(0, 100) + "..." : log.Message;
				}
				else
				{
					this.labTime.Text = "VOICE-NOTE";
					this.labNoteText.Text = "No Note";
				}
			}
			else {
				this.labTime.Text = "VOICE-NOTE";
				this.labNoteText.Text = "No Note";
			}
		}
		
		/// <summary>
		/// Redraws the labels first so the measured text is current, then returns the note label's
		/// bottom plus 10 points after layout.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				this.UpdateView();
				if (this.IsViewLoaded) {
					this.View.LayoutSubviews();
					return this.labNoteText.Frame.Bottom + 10.0f;
				} else {
					return 0.0f;
				}
			}
		}

		#endregion

		#region Outlets

		[Outlet]
		UILabel labTime { get; set; }

		[Outlet]
		UILabel labNoteText { get; set; }

		#endregion
	}
}
