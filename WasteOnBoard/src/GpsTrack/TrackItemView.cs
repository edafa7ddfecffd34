/*
 * A table cell that shows one GPS track as a card: a small map, labels for the route name, date,
 * duration, distance and time, and Delete, Replay and Edit buttons. The Track setter wraps the
 * track in a TrackItem kept in m_trackItem, and UpdateView later reads that item to fill the
 * labels and set the map region. The Replayer setter instead draws a replay trail and a marker
 * that follows the playback. Button taps are passed on as the DeleteMe, ReplayMe and EditMe events
 * once the cell has been loaded from its nib.
 */
using System;
using Foundation;
using MapKit;
using UIKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using CoreGraphics;

namespace WasteOnBoard.GpsTrack
{
	[Register ("TrackItemView")]
	public class TrackItemView : UITableViewCell, IUpdatableView
	{
		#region Static Fields

		/// <summary>
		/// Reuse identifier under which a table registers and dequeues this cell.
		/// </summary>
		public static readonly NSString Key = new NSString ("TrackItemView");

        public static readonly UINib Nib;

		private TrackItem m_trackItem;

        #endregion

		public TrackItemView (IntPtr handle) : base (handle)
		{
		}

		public TrackItemView ()
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			// Outlets are connected only when the nib has loaded, so the button handlers can be
			// attached here but not in the constructors.
			WireupEvents ();
		}

		void WireupEvents ()
		{
			// Each tap raises the matching event with the cell as sender, so a listener can tell
			// which row was tapped; with no subscriber the tap does nothing.
			btnDelete.TouchUpInside += (a, c) => {
				if (DeleteMe != null)
					DeleteMe (this, EventArgs.Empty);
			};
			btnReplay.TouchUpInside += (a, c) => {
				if (ReplayMe != null)
					ReplayMe (this, EventArgs.Empty);
			};
			btnEdit.TouchUpInside += (a, c) => {
				if (EditMe != null)
					EditMe (this, EventArgs.Empty);
			};
		}

		#region Model

		public Track Track {
			set {
				// Each assignment replaces the previous item, and nothing is shown until
				// UpdateView runs.
				m_trackItem = new TrackItem();
				m_trackItem.Track = value;
				// In a reused cell, the delegate set for an earlier track is replaced by one that
				// holds this track's trail.
				mapView.Delegate = new MyGpsTrailMapDelegate (new GpsTrailOverlay (value));
			}
		}

		/// <summary>
		/// The track played back on this card's map: the trail in replay mode and a marker that
		/// moves to the point of the track the playback has reached.
		/// </summary>
		public TrackReplayer Replayer {
			set {
				var track = value.GpsTrack;
				var trail = new GpsTrailOverlay (track, value);
				mapView.Delegate = new MyGpsTrailMapDelegate (trail);
				mapView.AddOverlay (trail);
				// The track must have at least one point, because the marker starts at Points[0].
				var marker = new GpsPointAnnotation (track.Points[0]) { Data = track.Points[0] };
				mapView.AddAnnotation (marker);
				// The marker is moved on the main thread because it is a UI object, whichever
				// thread raises the event; a negative index leaves the marker where it is.
				value.NearestPointIndexOnTrackChanged += (sender, e) => InvokeOnMainThread (() => {
					if (value.NearestPointIndexOnTrack >= 0)
						marker.Data = track.Points[value.NearestPointIndexOnTrack];
				});
			}
		}

		#endregion

		#region IUpdatableView Members

		[Outlet]
		UIActivityIndicatorView actLoading { get; set; }

		[Outlet]
		UIButton btnDelete { get; set; }

		[Outlet]
		UIButton btnEdit { get; set; }

		[Outlet]
		UIButton btnReplay { get; set; }

		[Outlet]
		UILabel labDate { get; set; }

		[Outlet]
		UILabel labDuration { get; set; }

		[Outlet]
		UILabel labLoading { get; set; }

		[Outlet]
		UILabel labTime { get; set; }

		[Outlet]
		UILabel labTitle { get; set; }

		[Outlet]
		MKMapView mapView { get; set; }

		public void UpdateView ()
		{
			var item = m_trackItem;
			// A cell with no track assigned is left as it is.
			if (item == null || item.Track == null)
				return;

			labTitle.Text = item.Track.Info.RouteName;
			labDate.Text = item.Date;
			labDuration.Text = item.Duration;
			// For example, a Distance of "12 km" and a Time of "08:15" give "12 km, 08:15".
			labTime.Text = item.Distance + ", " + item.Time;

			labLoading.Text = NSBundle.MainBundle.LocalizedString ("LblLoading", "LblLoading");
			actLoading.StartAnimating ();

			if (item != null && item.Track != null && item.Track.SouthEast != null) {

                // A zoom of zero marks a map angle that has not been set up. It is centred on the
                // track's south-east point, with the track's length in kilometres as its radius.
                // Later refreshes reuse that angle.
                if (item.MapAngle.Zoom == 0) // new track
                {
                	float Radiuskilometers = item.TrackDistanceInKilometers;
                    item.MapAngle.SetCenter (item.Track.SouthEast.Latitude, item.Track.SouthEast.Longitude,  Radiuskilometers);
                }

                var coord = item.MapAngle.ConvertCenterFromCoordinateToCLLocationCoordinate2D (CGSize.Empty);
                // The span is fixed at 0.1 degrees of latitude and longitude, whatever radius the
                // map angle holds.
                var region = new MKCoordinateRegion (coord, new MKCoordinateSpan (0.1, 0.1));

                mapView.SetRegion (region, false);
                mapView.ScrollEnabled = mapView.ZoomEnabled = false;
                
                mapView.AddOverlay (item.MapAngle);
                				
				// The buttons are styled and titled only for a track that has a south-east point.
				var btnborder = Util.MyUIUtil.ButtonImageFromResourceName ("UI_btnB.png");
				btnDelete.SetBackgroundImage (btnborder, UIControlState.Normal);
				btnEdit.SetBackgroundImage (btnborder, UIControlState.Normal);
				btnReplay.SetBackgroundImage (btnborder, UIControlState.Normal);
				
				btnDelete.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnDelete", "BtnDelete"), UIControlState.Normal);
				btnEdit.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnEdit", "BtnEdit"), UIControlState.Normal);
				btnReplay.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnReplay", "BtnReplay"), UIControlState.Normal);
			}
		}
	    
		public event EventHandler DeleteMe;

		public event EventHandler ReplayMe;

		public event EventHandler EditMe;

		#endregion

		void ReleaseDesignerOutlets ()
		{
			if (actLoading != null) {
				actLoading.Dispose ();
				actLoading = null;
			}

			if (btnDelete != null) {
				btnDelete.Dispose ();
				btnDelete = null;
			}

			if (btnEdit != null) {
				btnEdit.Dispose ();
				btnEdit = null;
			}

			if (btnReplay != null) {
				btnReplay.Dispose ();
				btnReplay = null;
			}

			if (labDate != null) {
				labDate.Dispose ();
				labDate = null;
			}

			if (labDuration != null) {
				labDuration.Dispose ();
				labDuration = null;
			}

			if (labLoading != null) {
				labLoading.Dispose ();
				labLoading = null;
			}

			if (labTime != null) {
				labTime.Dispose ();
				labTime = null;
			}

			if (labTitle != null) {
				labTitle.Dispose ();
				labTitle = null;
			}

			if (mapView != null) {
				mapView.Dispose ();
				mapView = null;
			}
		}
	}
}
