/*
 * Lets the user pick an attachment type for a job and adds it. The table has one row per
 * AttachmentType in enum order, and a row index is cast to the type. Picking Picture opens the
 * shared image picker; when a picture is kept, the SelectedType setter raises
 * AttachmentTypeSelected, which runs AddToJob. Save runs AddToJob through Saved for the other
 * types and shows a picture-source sheet for Picture. Cancel closes the screen. Job and Session
 * must be set before use, or AddToJob does nothing.
 */
using System;
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail.MessageBox
{
	[Register("SelectAttachmentTypeViewController")]
	public class SelectAttachmentTypeViewController : UIViewController
	{
		const string ViewName = "SelectAttachmentTypeView";
		/// <summary>
		/// The type AddToJob acts on; set by row taps, the sheet's actions and the picker outcome.
		/// </summary>
		AttachmentType m_selectedType = AttachmentType.None;
		/// <summary>
		/// Created only when the helper reports an internal camera.
		/// </summary>
		UIImagePickerController m_imagePicker;
		
		public SelectAttachmentTypeViewController ()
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
			
			// Perform any additional setup after loading the view, typically from a nib.
			Title = TextConstants.GetText("Add attachment");
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, HandleBtnCancelClicked);
			NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Save, HandleBtnSaveClicked);
			// The handlers read m_selectedType when the event fires, not when they are attached.
			// They are attached in ViewDidLoad, so events raised before load reach no handler.
			Saved += (sender, e) => AddToJob(m_selectedType);
			AttachmentTypeSelected += (sender, e) => AddToJob(m_selectedType);
			Cancelled += (sender, e) => Close();
			var source = new SelectAttachmentTypeViewController.TableViewSource();
			source.SelectedRowChanged += HandleSourceSelectedRowChanged;
			this.tableView.Source = source;
			
			if (Util.MyHelper.GpsTrackHasInternalCamera)
			{
				this.m_imagePicker = new UIImagePickerController();
				this.m_imagePicker.FinishedPickingMedia += OnFinishedPickingMedia;
				this.m_imagePicker.SourceType = UIImagePickerControllerSourceType.Camera;
				this.m_imagePicker.CameraCaptureMode = UIImagePickerControllerCameraCaptureMode.Photo;
			}
		}

		/// <summary>
		/// Rows map 0 None, 1 Note, 2 Picture, 3 Voice. Tapping Picture opens the picker at once;
		/// other types wait for Save.
		/// </summary>
		void HandleSourceSelectedRowChanged (object sender, EventArgs e)
		{
			var source = sender as TableViewSource;
			if (source != null) {
				this.m_selectedType = (AttachmentType)source.SelectedRow;
				if (this.m_selectedType == AttachmentType.Picture)
				{
					this.ShowImagePicker ();
				}
			}
		}
		
		public event EventHandler AttachmentTypeSelected;
		
		/// <summary>
		/// The setter raises AttachmentTypeSelected, so AddToJob runs, and then calls
		/// ViewDidDisappear(false) itself.
		/// </summary>
		public AttachmentType SelectedType
		{
			get {
				return m_selectedType;
			}
			private set{
				m_selectedType = value;
				if (this.AttachmentTypeSelected != null) {
					this.AttachmentTypeSelected (this, EventArgs.Empty);
				}
				
				this.ViewDidDisappear(false);
			}
		}
		
		/// <summary>
		/// The handler is removed before it is added, so repeated calls leave one subscription. The
		/// source argument, PhotoLibrary by default, goes to the shared picker.
		/// </summary>
		private void ShowImagePicker(UIImagePickerControllerSourceType source = UIImagePickerControllerSourceType.PhotoLibrary)
		{
			if (this.m_imagePicker != null)
			{
				this.m_imagePicker.SourceType = UIImagePickerControllerSourceType.PhotoLibrary;
				this.m_imagePicker.CameraCaptureMode = UIImagePickerControllerCameraCaptureMode.Photo;
			}
			if (Util.MyHelper.SharedPickerController != null)
			{
				Util.MyHelper.SharedPickerController.ImageSaved -= HandleImageSaved;
				Util.MyHelper.SharedPickerController.ImageSaved += HandleImageSaved;
				Util.MyHelper.SharedPickerController.ShowInController(this, source);
			}
		}

		/// <summary>
		/// The picture the shared picker kept is the one picked.
		/// </summary>
		private void HandleImageSaved(object sender, EventArgs e)
		{
			// Unsubscribes itself, so each picker showing adds at most one picture.
			Util.MyHelper.SharedPickerController.ImageSaved -= HandleImageSaved;
			this.SelectedType = AttachmentType.Picture;
		}

		/// <summary>
		/// The job the attachment goes to, and its session, which keeps and sends it.
		/// </summary>
		public Job Job { get; set; }

		public Session Session { get; set; }

		/// <summary>
		/// Adds the attachment chosen to the job: a note is asked for, the picture picked is kept,
		/// a voice note is recorded; the screen closes.
		/// </summary>
		private void AddToJob(AttachmentType type)
		{
			// Close runs right after the switch, so the note alert's Clicked handler and the
			// recorder's finish handler run after the screen is gone. None only closes the screen.
			if (Job == null || Session == null)
				return;
			switch (type)
			{
			case AttachmentType.Note:
				var alert = new UIAlertView(TextConstants.GetText("Note"), "", null, TextConstants.GetText("Cancel"), TextConstants.GetText("OK"));
				alert.AlertViewStyle = UIAlertViewStyle.PlainTextInput;
				alert.GetTextField(0).Placeholder = TextConstants.GetText("Note text");
				alert.Clicked += (s, b) =>
				{
					var text = alert.GetTextField(0).Text;
					// Cancel or blank text adds nothing.
					if (b.ButtonIndex == alert.CancelButtonIndex || string.IsNullOrWhiteSpace(text))
						return;
					// The note is stored trimmed, then the job is saved.
					Job.AddLog(text.Trim(), null, JobLogActivityType.Note);
					Session.SaveModifiedJob(Job);
				};
				alert.Show();
				break;
			case AttachmentType.Picture:
				Exception error;
				// Adds the file the shared picker saved last; a failure is shown in an alert.
				Session.AddPictureAttachmentTo(Job, Util.MyHelper.SharedPickerController.ImagePath, out error);
				if (error != null)
					AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Picture"), error.Message, TextConstants.GetText("OK"));
				break;
			case AttachmentType.Voice:
				RecordVoiceNote();
				break;
			}
			Close();
		}

		AVFoundation.AVAudioRecorder m_recorder;

		/// <summary>
		/// Records into the job's sound file until Stop; a recording made is the job's voice note,
		/// which goes to the back office.
		/// </summary>
		private void RecordVoiceNote()
		{
			// Job and session are copied into locals for the finish handler, which runs after
			// Close.
			var job = Job;
			var session = Session;
			// CreateDirectory does nothing if the folder already exists.
			System.IO.Directory.CreateDirectory(session.AttachmentDataPath);
			// Job number plus the current tick count keeps the names of recordings for the same
			// job apart.
			var file = System.IO.Path.Combine(session.AttachmentDataPath, job.JobNumber + "-" + DateTime.Now.Ticks + ".m4a");
			NSError error;
			// The recorder is held in a field so it stays referenced while recording.
			m_recorder = AVFoundation.AVAudioRecorder.Create(NSUrl.FromFilename(file), new AVFoundation.AudioSettings { Format = AudioToolbox.AudioFormatType.MPEG4AAC }, out error);
			var stop = new UIAlertView(TextConstants.GetText("Voice note"), TextConstants.GetText("Recording..."), null, TextConstants.GetText("Stop"));
			m_recorder.FinishedRecording += (sender, e) =>
			{
				stop.DismissWithClickedButtonIndex(0, true);
				// Only a successful recording is added to the job as a voice log with its file
				// path.
				if (!e.Status)
					return;
				job.AddLog(TextConstants.GetText("Voice note"), file, JobLogActivityType.Voice);
				session.SaveModifiedJob(job);
			};
			// Stop ends the recording, which raises FinishedRecording and dismisses this alert.
			stop.Clicked += (sender, e) => m_recorder.Stop();
			m_recorder.Record();
			stop.Show();
		}

		/// <summary>
		/// The screen (or the navigation it is shown in, in a popover or presented) goes away.
		/// </summary>
		private void Close()
		{
			var shown = (UIViewController)NavigationController ?? this;
			// When the screen was pushed rather than presented, nothing is dismissed.
			if (shown.PresentingViewController != null)
				shown.DismissViewController(true, null);
		}
		
		private void OnFinishedPickingMedia(object sender, UIImagePickerMediaPickedEventArgs e)
		{
			// Keeps the edited image in the shared picker, then selects Picture, which adds it
			// through AddToJob.
			UIImagePickerMediaPickedEventArgs args = e as UIImagePickerMediaPickedEventArgs;
			if (args != null) {
				if (Util.MyHelper.SharedPickerController != null)
				{
					Util.MyHelper.SharedPickerController.SaveImage(args.EditedImage);
					this.SelectedType = AttachmentType.Picture;
				}
			} else {
				this.SelectedType = AttachmentType.None;
			}
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}
		
		#endregion
	
		public event EventHandler Saved;
		
		/// <summary>
		/// Save reads the table's selected row, not m_selectedType. Picture shows a sheet to pick
		/// library or camera; Cancel there resets the type to None. Any other row raises Saved,
		/// whose handler runs AddToJob with m_selectedType. With no row selected the type is None.
		/// </summary>
		private void HandleBtnSaveClicked (object sender, EventArgs e)
		{
			NSIndexPath selectedIndexPath = this.tableView.IndexPathForSelectedRow;
			AttachmentType selectedType = selectedIndexPath != null ? (AttachmentType)(int)selectedIndexPath.Row : AttachmentType.None;
			switch (selectedType) {
			case AttachmentType.Picture:
				UIAlertController actionAlert;
				actionAlert = UIAlertController.Create("Select picture source", "1234567", UIAlertControllerStyle.ActionSheet);
				UIAlertAction alert_library;
				alert_library = UIAlertAction.Create("Library", UIAlertActionStyle.Default, delegate(UIAlertAction action) {
					this.m_selectedType = AttachmentType.Picture;
					this.ShowImagePicker ();
				});
				actionAlert.AddAction(alert_library);
						
				if (Util.MyHelper.GpsTrackHasInternalCamera)
				{
					UIAlertAction alert_camera;
					// The camera action is offered only when the helper reports an internal
					// camera.
					alert_camera = UIAlertAction.Create("Camera", UIAlertActionStyle.Default, delegate(UIAlertAction action) {
						this.m_selectedType = AttachmentType.Picture;
						this.ShowImagePicker (UIImagePickerControllerSourceType.Camera);
					});
					actionAlert.AddAction(alert_camera);
				}
				
				UIAlertAction alert_cancel;
				alert_cancel = UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, delegate(UIAlertAction action) {
					this.m_selectedType = AttachmentType.None;
				});
				actionAlert.AddAction(alert_cancel);
				this.PresentViewController(actionAlert, true, Util.MyHelper.DismissOnTouch);
				break;
			default:
				if (this.Saved != null)
					this.Saved (this, EventArgs.Empty);
				this.ViewDidDisappear(false);
				break;
			}
		}
		
		public event EventHandler Cancelled;
		
		private void HandleBtnCancelClicked (object sender, EventArgs e)
		{
			if (this.Cancelled != null)
				this.Cancelled (this, EventArgs.Empty);
		}

		#region Outlets

		[Outlet]
		UITableView tableView { get; set; }

		#endregion

		#region Types
		/// <summary>
		/// The values double as row indexes. A new member adds a row, because RowsInSection counts
		/// the values, and its name is looked up in TextConstants.
		/// </summary>
		public enum AttachmentType
		{
			None = 0,
			Note = 1,
			Picture = 2,
			Voice = 3
		}
		#endregion
		
		#region Table view source
		private class TableViewSource : UITableViewSource
		{
			/// <summary>
			/// Starts at 0, which is None.
			/// </summary>
			public int SelectedRow = 0;
			
			public TableViewSource ()
			{
			}
			
			public event EventHandler SelectedRowChanged;

			/// <summary>
			/// A row an attachment type, in the enum's order (the row is cast to the type).
			/// </summary>
			public override nint RowsInSection(UITableView tableview, nint section)
			{
				// Four rows, one per value.
				return Enum.GetValues(typeof(AttachmentType)).Length;
			}

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell("AttachmentType") ?? new UITableViewCell(UITableViewCellStyle.Default, "AttachmentType");
				// The label is the enum name passed through TextConstants.
				cell.TextLabel.Text = TextConstants.GetText(((AttachmentType)(int)indexPath.Row).ToString());
				return cell;
			}
			#region Row selection
			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				this.SelectedRow = (int)indexPath.Row;
				
				if (this.SelectedRowChanged != null) {
					this.SelectedRowChanged (this, EventArgs.Empty);
				}
			}
			#endregion
		}
		#endregion
	}
}
