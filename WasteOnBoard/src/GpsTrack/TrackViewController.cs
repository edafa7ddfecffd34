/*
 * Draws one track row: a status icon, a date line, a route line and a second label. UpdateView
 * picks the content from the recorder state, the track, ShowJobNumber and SelectingTrack. Both
 * flags are read on each update, so they must be set before Update to take effect.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using System.IO;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace WasteOnBoard.GpsTrack
{
	[Register("TrackViewController")]
	public class TrackViewController : UIViewController
	{
		#region View lifecycle
		public TrackViewController ()
			:base ()
		{
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}

		#endregion
		
		public bool ShowJobNumber;
		/// <summary>
		/// The list shows the tracks to pick one from.
		/// </summary>
		public bool SelectingTrack;
		/// <summary>
		/// The loaded view's own frame height; zero before load.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				if (this.IsViewLoaded) {
					return this.View.Frame.Height;
				} else {
					return 0.0f;
				}
			}
		}
		
		public void Update(TrackInfo data)
		{
			// Writes to the outlets, which exist here because TrackTableViewCell reads this
			// controller's View when it is created.
			this.FileInfo = data;
			this.UpdateView ();
		}
		
		private TrackInfo FileInfo { get; set;}
		
		private void UpdateView()
		{
			// While recording, every row gets the recording icon and text, whichever track it
			// shows.
			bool isRecording = Device.GpsRecorder.IsRecording;
			var item = this.FileInfo;
			if (isRecording)
			{
				this.statusIcon.SetImage(UIImage.FromFile(Util.MyHelper.SkinFilePath("gps_begin_recording_green.png")), UIControlState.Normal);
				this.recordedDate.Text = "RECORDING...";
			}
			else
			{
				if (item != null)
				{
					DateTime now = DateTime.Now;
					DateTime date = item.EndTime.Date;
					// A track ending this calendar month gets the current icon; older ones get the
					// later icon.
					if (date >= new DateTime(now.Year, now.Month, 1))
					{
						this.statusIcon.SetImage(UIImage.FromFile(Util.MyHelper.SkinFilePath("events_list_current.png")), UIControlState.Normal);
					}
					else
					{
						this.statusIcon.SetImage(UIImage.FromFile(Util.MyHelper.SkinFilePath("events_list_later.png")), UIControlState.Normal);
					}
					
					// Day, abbreviated month and four-digit year.
					this.recordedDate.Text = date.ToString("dd MMM yyyy");
					
				}
				else
				{
					this.statusIcon.SetImage(UIImage.FromFile(Util.MyHelper.SkinFilePath("events_list_optional.png")), UIControlState.Normal);
					this.recordedDate.Text = "No Recording";
				}
			}
			
			// The icon is shown as a button but disabled, so it does not react to taps.
			this.statusIcon.Enabled = false;
			// While picking a track or recording: without job numbers, a recording row shows the
			// icon and an empty route. Otherwise the route line shows the recording hint or the
			// route name, and the icon is hidden while recording.
			if (this.SelectingTrack || isRecording) {
				if (!this.ShowJobNumber && isRecording) {
					this.routeName.Text = "";
					this.statusIcon.Hidden = false;
				} else {
					this.routeName.Text = isRecording ? "Current Recording - Tap line to view details" : item != null ? item.RouteName : "-";
					this.statusIcon.Hidden = isRecording;
				}
			} else {
				if (this.ShowJobNumber) {
					this.routeName.Text = item != null ? string.Format("[{0}] {1}", item.JobId, item.RouteName) : "-";
				} else {
					this.routeName.Text = item != null ? item.RouteName : "-";
				}
				this.statusIcon.Hidden = true;
			}
			
			if (this.ShowJobNumber) {
				this.labDuration.Hidden = false;
				// While not recording, the second label shows the shared session's Key.
				this.labDuration.Text = isRecording ? "Current Recording - Tap line to view details" : string.Format("{0}", AppDelegateCommon.SharedInstance.Session.Key);
			} else {
				this.labDuration.Hidden = true;
			}
			
		}

		#region Outlets

		[Outlet]
		UIButton statusIcon { get; set; }

		[Outlet]
		UILabel recordedDate { get; set; }

		[Outlet]
		UILabel routeName { get; set; }

		[Outlet]
		UILabel labDuration { get; set; }

		#endregion
	}
}
