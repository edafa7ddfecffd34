/*
 * Replays a recorded track against the device's location fixes: Play subscribes to the location
 * provider and, when that provider is a TrackPathSimulator, restarts it at the track's point
 * interval. Each fix becomes the current location, which is matched to the nearest track point
 * and, when the track has turns, checked against nearby left or right turns. Turn changes and
 * completions are raised as events, and completing a turn advances the selected turn index. Stop
 * unsubscribes, so later fixes are ignored.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	public class TrackReplayer
	{
		private static readonly string LogSource;

		private readonly Track m_track;

		public TrackReplayer(Track track)
		{
			m_track = track;
		}

		public Track GpsTrack { get => m_track; }

		public enum PlaybackStatus
		{
			Playing,
			Stopped
		}

		private PlaybackStatus m_status = PlaybackStatus.Stopped;

		public PlaybackStatus Status
		{
			get => m_status;
			// The setter acts only on a change, so calling Play while already playing does not
			// restart the simulator a second time.
			private set
			{
				if (value != m_status)
				{
					m_status = value;

					OnStatusChanged();
				}
			}
		}

		private LocationData m_currentLocaiton;
		private int m_nearestPointIndexOnTrack;
		private TurnPoint m_selectedTurn;
		private int m_selectedTurnIndex;
		private TurnPoint m_nextTurn;
		private TurnPoint m_nextTurnAppraching;
		private bool m_startOfNextTurnReached;

		public event EventHandler StatusChanged;
		private void OnStatusChanged()
		{
			if (m_status == PlaybackStatus.Playing)
			{
				var mock = Device.LocationProvider as TrackPathSimulator;
				if (mock != null)
				{
					mock.Enabled = true;
					mock.Interval = m_track.TrackPlaybackPtIntervalSec;

					mock.Restart();
				}
			}


			EventHandler h = StatusChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		public void Play()
		{
			Follow(Device.LocationProvider);
			Status = PlaybackStatus.Playing;
		}

		public void Stop()
		{
			Status = PlaybackStatus.Stopped;
			Follow(null);
		}

		private LocationProvider m_provider;

		/// <summary>
		/// While playing, each position of the device's location provider is the current location
		/// on the track.
		/// </summary>
		private void Follow(LocationProvider provider)
		{
			// Detaching from the previous provider first keeps a second Play from adding the
			// handler twice.
			if (m_provider != null)
				m_provider.LocationUpdated -= OnLocationUpdated;
			m_provider = provider;
			if (m_provider != null)
				m_provider.LocationUpdated += OnLocationUpdated;
		}

		private void OnLocationUpdated(object sender, LocationUpdatedEventAgrs e)
		{
			// A fix without a location is ignored and leaves the current location and turn state
			// unchanged.
			if (e.NewLocation == null)
				return;
			CurrentLocaiton = e.NewLocation;
			if (m_track.Turns != null)
				UpdateNextTurn(e.NewLocation.Latitude, e.NewLocation.Longitude);
		}

		public LocationData CurrentLocaiton
		{
			set
			{
				m_currentLocaiton = value;
				OnCurrentLocaitonChanged();
			}
		}

		private void OnCurrentLocaitonChanged()
		{
			// Stays -1 when there is no current location or the track has no points.
			int nearest = -1;
			double? meters = null;

			if (m_currentLocaiton != null)
			{
				int i = 0;
				foreach (GpsPoint trkPt in m_track.Points)
				{
					double m = GpsUtil.DistanceBetweenPoints(trkPt.Location, m_currentLocaiton);
					// Strict less-than keeps the earlier point on a tie, e.g. two points both 8
					// away give the lower index.
					if (meters == null || m < meters)
					{
						meters = m;
						nearest = i;
					}
					++i;
				}
			}

			// Set before CurrentLocaitonChanged is raised, so its listeners already see the new
			// index.
			NearestPointIndexOnTrack = nearest;

			EventHandler h = CurrentLocaitonChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		public event EventHandler CurrentLocaitonChanged;

		public int NearestPointIndexOnTrack
		{
			get => m_nearestPointIndexOnTrack;
			private set
			{
				if (value != m_nearestPointIndexOnTrack)
				{
					m_nearestPointIndexOnTrack = value;

					EventHandler h = NearestPointIndexOnTrackChanged;
					if (h != null)
						h(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler NearestPointIndexOnTrackChanged;

		/// <summary>
		/// The track's points replayed so far, up to the nearest one to the current location.
		/// </summary>
		public List<GpsPoint> CurrentTrackPoints
		{
			// The count is the nearest index plus one, capped at the point count, so index -1
			// gives an empty list and index 4 on a 10-point track gives points 0 to 4.
			get => m_track.Points.GetRange(0, Math.Min(m_nearestPointIndexOnTrack + 1, m_track.Points.Count));
		}

		public TurnPoint SelectedTurn
		{
			set
			{
				if (value != m_selectedTurn)
				{
					m_selectedTurn = value;

					EventHandler h = SelectedTurnChanged;
					if (h != null)
						h(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler SelectedTurnChanged;

		public int SelectedTurnIndex
		{
			set
			{
				if (value != m_selectedTurnIndex)
				{
					m_selectedTurnIndex = value;
					// An index outside the turn list, or no turn list at all, selects no turn.
					SelectedTurn = m_track.Turns != null && value >= 0 && value < m_track.Turns.Count ? m_track.Turns[value] : null;
				}
			}
		}

		public TurnPoint NextTurn
		{
			set
			{
				if (value != m_nextTurn)
				{
					m_nextTurn = value;
					OnNextTurnChanged();
				}
			}
		}

		public event EventHandler NextTurnChanged;

		private void OnNextTurnChanged()
		{
			EventHandler h = NextTurnChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		public event EventHandler<TurnPointEventArgs> TurnCompleted;

		/// <summary>
		/// Listeners see the completed turn before the selected turn index moves on. Resetting
		/// StartOfNextTurnReached to false does not stop playback.
		/// </summary>
		private void OnTurnCompleted(TurnPoint turn)
		{
			EventHandler<TurnPointEventArgs> h = TurnCompleted;
			if (h != null)
				h(this, new TurnPointEventArgs(turn));

			StartOfNextTurnReached = false;
			SelectedTurnIndex = m_selectedTurnIndex + 1;
		}

		public event EventHandler NextTurnApproaching;

		private void OnNextTurnApproaching()
		{
			EventHandler h = NextTurnApproaching;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		public bool StartOfNextTurnReached
		{
			get => m_startOfNextTurnReached;

			private set
			{
				m_startOfNextTurnReached = value;

				if(m_startOfNextTurnReached)
				{
					Stop();
				}
			}
		}

		private void UpdateNextTurn(double lat, double lng)
		{
			TurnPoint nextTurn = null;

			// The first left or right turn within 15 of the position, by
			// GpsUtil.DistanceBetweenPoints, is taken in list order; turns in other directions are
			// skipped.
			foreach (TurnPoint turnPoint in m_track.Turns)
			{
				double m = GpsUtil.DistanceBetweenPoints(new LocationData(turnPoint.Latitude, turnPoint.Longitude), new LocationData(lat, lng));

				if(turnPoint.Direction == TurnDirection.Left || turnPoint.Direction == TurnDirection.Right)
				{
					if(m <= 15)
					{
						nextTurn = turnPoint;
						break;
					}
				}
			}

			// With no turn held, the found turn (or null) is held. With one held, a fix that finds
			// a different turn or none reports the held turn as completed, and the held turn is
			// cleared either way, so fixes near one turn alternate between holding it and clearing
			// it.
			if(m_nextTurn == null)
			{
				NextTurn = nextTurn;
			}
			else
			{
				if(m_nextTurn != nextTurn)
				{
					OnTurnCompleted(m_nextTurn);
				}
				NextTurn = null;
			}
		}
	}
}
