using System;
using UIKit;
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
		/// The track's cell, loaded from TrackItemView.xib when first shown.
		/// </summary>
		public UIView CardView {
			get {
				if (m_view == null) {
					var objects = Foundation.NSBundle.MainBundle.LoadNib ("TrackItemView", null, null);
					for (nuint i = 0; i < objects.Count && m_view == null; i++)
						m_view = objects.GetItem<Foundation.NSObject> (i) as TrackItemView;
					m_view.Track = m_track;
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
