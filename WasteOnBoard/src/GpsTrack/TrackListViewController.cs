/*
 * Lists GPS tracks grouped by TrackListViewSource into recording, this month, last month and
 * earlier sections. UpdateList refills the source from the session and the Device recorder and
 * track manager, reloads the table, then reselects a row. While recording it selects the first row
 * of section 0; otherwise it reselects the chosen track in the section its end date falls in.
 * After load, recorder and location events refresh the list on the main thread.
 * SelectedTrackChanged from the source is passed on with the source as sender.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace WasteOnBoard.GpsTrack
{
	[Register("TrackListViewController")]
	public class TrackListViewController : UIViewController
	{
		const string ViewName = "TrackList";
		
		TrackListViewSource m_dataSource;
		Session m_session;
		
		#region Constructors

		public TrackListViewController ()
			:base (ViewName, null)
		{
			this.m_dataSource = new TrackListViewSource ();
			// Subscribed in the constructor so forwarding works even before the view loads.
			this.m_dataSource.SelectedTrackChanged += HandleM_dataSourceSelectedTrackChanged;
		}

		/// <summary>
		/// A list of the session's tracks, filled before its view loads.
		/// </summary>
		public TrackListViewController (Session session)
			:this ()
		{
			this.m_session = session;
			// Filled at construction; the rows appear once ViewDidLoad gives the table this
			// source.
			this.m_dataSource.ReloadData(session);
		}
		
		private void HandleDeviceGpsRecorderIsRecordingChanged(object sender, EventArgs e)
		{
			this.UpdateList();
		}
		
		#endregion

		#region View lifecycle

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			this.tableView.Source = this.m_dataSource;
			// The list follows the recorder: a track that starts or stops, and each new position.
			if (Device.GpsRecorder != null)
				Device.GpsRecorder.IsRecordingChanged += (sender, e) => InvokeOnMainThread (() => HandleDeviceGpsRecorderIsRecordingChanged (sender, e));
			// Both handlers go through InvokeOnMainThread because UpdateList reloads and selects
			// table rows, which UIKit expects on the main thread.
			if (Device.LocationProvider != null)
				Device.LocationProvider.LocationUpdated += (sender, e) => InvokeOnMainThread (() => HandleDeviceLocationProviderLocationUpdated (sender, e));
		}
		
		private void HandleDeviceLocationProviderLocationUpdated (object sender, Dalvaria.WasteOnBoard.Model.Location.LocationUpdatedEventAgrs e)
		{
			// Position updates refresh the list only while recording, so the recording row stays
			// current.
			if (Device.GpsRecorder.IsRecording) {
				this.UpdateList ();
			}
		}
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}
		
		#endregion
		
		#region Public Methods
		
		public Session Session {
			set {
				// Setting the same session reference again skips the reload.
				if (this.m_session != value) {
					this.m_session = value;
					this.UpdateList ();
				}
			}
		}
		
		/// <summary>
		/// The track being recorded now; a shown list is refilled to show it.
		/// </summary>
		public Track CurrentGpsTrack {
			get { return m_currentGpsTrack; }
			// Before the view is loaded the value is only stored.
			set {
				m_currentGpsTrack = value;
				if (IsViewLoaded)
					UpdateList ();
			}
		}
		Track m_currentGpsTrack;

		/// <summary>
		/// Refills the sections, reloads the table, then restores the selection as the branches
		/// below choose. It reads Device.GpsRecorder without a null check.
		/// </summary>
		public void UpdateList()
		{
			var source = this.m_dataSource;
			if (source != null) {
				this.m_dataSource.ReloadData(this.m_session);
			}
			
			this.tableView.ReloadData();
			
			if (Device.GpsRecorder.IsRecording)
			{
				if (this.tableView.NumberOfSections() > 0 && this.tableView.NumberOfRowsInSection(0) > 0)
				{
					// Row 0 of section 0 is the recording track; ReloadData puts at most one track
					// there.
					var lastTrackIndex = NSIndexPath.FromItemSection(0, 0);
					this.tableView.SelectRow(lastTrackIndex, true, UITableViewScrollPosition.Bottom);
				}
			}
			else
			{
				if (this.m_dataSource.SelectedTrack != null)
				{
					int section = 0;
					int row = -1;
					// The section is picked with the same month boundaries ReloadData uses.
					// Example, on the 15th of month M: an end date in M gives section 1, one in
					// M-1 gives section 2, and anything older gives section 3.
					DateTime now = DateTime.Now;
					DateTime thisMonthBegin = new DateTime(now.Year, now.Month, 1);
					if (this.m_dataSource.SelectedTrack.EndTime.Date >= thisMonthBegin) {
						section = 1;
					} else if (this.m_dataSource.SelectedTrack.EndTime.Date >= thisMonthBegin.AddMonths(-1)) {
						section = 2;
					} else {
						section = 3;
					}
			
					// The row of the selected track in that section is selected.
					row = this.m_dataSource.RowOf(section, this.m_dataSource.SelectedTrack.Id);
					// RowOf returns -1 when the track is no longer in that section; nothing is
					// selected then.
					if (row >= 0) {
						var selectedTrackIndex = NSIndexPath.FromItemSection((int)row, (int)section);
				
						// On iPad the row scrolls to the top, elsewhere to the bottom.
						this.tableView.SelectRow(selectedTrackIndex, true, UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad ? UITableViewScrollPosition.Top : UITableViewScrollPosition.Bottom);
					}
				}
			}
		}
		
		public event EventHandler SelectedTrackChanged;

		public TrackInfo SelectedTrack {
			// The selection lives in the source; this controller keeps no copy.
			get { return this.m_dataSource.SelectedTrack; }
		}

		public void SetTrackAsSelected(string trackId)
		{
			// Marks the track in the source without raising SelectedTrackChanged.
			this.m_dataSource.SetTrackAsSelected(trackId);
		}
		
		private void HandleM_dataSourceSelectedTrackChanged (object sender, EventArgs e)
		{
			// The sender passed on is the source, not this controller.
			if (this.SelectedTrackChanged != null)
				this.SelectedTrackChanged(sender, e);
		}
		
		#endregion

		#region Outlets

		[Outlet]
		UITableView tableView { get; set; }

		#endregion
	}
}
