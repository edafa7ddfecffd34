using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.GpsTrack
{
	/// <summary>
	/// A track as a card of the track list: the texts its TrackItemView shows and the part of the
	/// map it opens on.
	/// </summary>
	public class TrackItem : ICardItem
	{
		Track m_track;
		TrackItemView m_view;

		public event EventHandler CardItemUpdated;

		public Track Track {
			get { return m_track; }
			set {
				m_track = value;
				if (m_view != null)
					m_view.Track = value;
				if (CardItemUpdated != null)
					CardItemUpdated (this, EventArgs.Empty);
			}
		}

		public MapAngle MapAngle { get; } = new MapAngle ();

		/// <summary>
		/// The track's cell, loaded from TrackItemView.xib when first shown, showing the track.
		/// </summary>
		public UIView CardView {
			get {
				if (m_view == null) {
					var objects = Foundation.NSBundle.MainBundle.LoadNib ("TrackItemView", null, null);
					for (nuint i = 0; i < objects.Count && m_view == null; i++)
						m_view = objects.GetItem<Foundation.NSObject> (i) as TrackItemView;
					// A saved track's points are read from its file when its card is first shown.
					if (m_track.Points.Count == 0)
						m_track.LoadData ();
					m_view.Track = m_track;
					m_view.UpdateView ();
					m_view.ReplayMe += (sender, e) => Replay ();
				}
				return m_view;
			}
		}

		public string Date {
			get { return m_track.Info.StartTime.ToString ("dd MMM yyyy"); }
		}

		public string Duration {
			get { return (m_track.Info.EndTime - m_track.Info.StartTime).ToString (@"h\:mm"); }
		}

		public string Distance {
			get { return string.Format ("{0:0.0} km", TrackDistanceInKilometers); }
		}

		public string Time {
			get { return m_track.Info.StartTime.ToString ("HH:mm") + " - " + m_track.Info.EndTime.ToString ("HH:mm"); }
		}

		/// <summary>
		/// Plays the track back on the card's map: while it plays, the device's positions are the
		/// track's points at their recorded pace; at its last point the device's own positions
		/// come back.
		/// </summary>
		void Replay ()
		{
			if (m_track.Points.Count == 0)
				m_track.LoadData ();
			if (m_track.Points.Count == 0)
				return;
			// The replayer follows the track's turns.
			m_track.Analyse ();
			var device = Device.LocationProvider;
			var last = m_track.Points[m_track.Points.Count - 1].Location;
			var playback = new TrackPathSimulator (m_track);
			var replayer = new TrackReplayer (m_track);
			playback.LocationUpdated += (sender, e) => {
				if (e.NewLocation == last) {
					replayer.Stop ();
					Device.LocationProvider = device;
				}
			};
			m_view.Replayer = replayer;
			Device.LocationProvider = playback;
			replayer.Play ();
		}

		/// <summary>
		/// The length of the track along its points.
		/// </summary>
		public float TrackDistanceInKilometers {
			get {
				double metres = 0;
				for (int i = 1; i < m_track.Points.Count; i++)
					metres += GpsUtil.DistanceBetweenPoints (m_track.Points[i - 1].Location, m_track.Points[i].Location);
				return (float) (metres / 1000.0);
			}
		}
	}
}
