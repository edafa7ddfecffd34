using System;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Settings;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	public class TrackRecorder
	{
		bool _isRecording;
		private string currentActivity;
		readonly LocationProvider locationProvider;
		readonly TrackManager trackManager;
		Track track;

		double _maxHoriAccuracy;
		double _stationaryDistanceThreshold;

		public TrackRecorder(LocationProvider provider, TrackManager manager)
		{
			this.locationProvider = provider;
			this.trackManager = manager;

			// The initial thresholds come from configuration and can be overridden by the setters.
			_maxHoriAccuracy = WobConfigFactory.Config.GpsTrack.MaxHoriAccuracy;
			_stationaryDistanceThreshold = WobConfigFactory.Config.GpsTrack.StationaryDistanceThreshold;
		}

		public string CurrentActivity
		{
			set { currentActivity = value; }
		}

		public LocationProvider LocationProvider
		{
			get { return locationProvider; }
		}

		public TrackManager TrackManager
		{
			get { return trackManager; }
		}

		public Track Track
		{
			get { return track; }
			private set { track = value; }
		}

		public void Start(Session session, DateTime time)
		{
			// The leg index from global settings decides which activity the first points are
			// recorded with.
			var info = new TrackInfo(session, time)
			{
				LegIndex = WobConfigFactory.Instance.GlobalSettings.CurrentSessionLegIndex
			};
			// Each track keeps its points in a folder of its own under the manager's folder.
			info.DataPath = System.IO.Path.Combine(trackManager.DataPath, info.Id);
			Track = new Track(info) { AutoSave = true };

			switch (info.LegIndex)
			{
				case LegIndex.Disposal:
					currentActivity = TrackActivity.DisposalStop;
					break;
				case LegIndex.ToWork:
					currentActivity = TrackActivity.ToWork;
					break;
				case LegIndex.AfterWork:
					currentActivity = TrackActivity.AfterWork;
					break;
				default:
					currentActivity = TrackActivity.JobStart;
					break;
			}

		    // The id is saved so that LoadTrackList leaves this track, which is still recording,
		    // out of the list if the app restarts.
		    WobConfigFactory.Instance.GlobalSettings.LastTrackId = info.Id;
		    WobConfigFactory.Instance.GlobalSettings.Save();


			track.Status = Track.ReplayStatus.Recording;
			locationProvider.LocationUpdated += OnLocationUpdated;
			IsRecording = true;
		}

		///<summary>
		///Stop recording current GPS route and save the track list.
		///</summary>
		public void Stop()
		{
			// Unsubscribing first stops any further points from arriving once the track has been
			// set to null.
			locationProvider.LocationUpdated -= OnLocationUpdated;

			track.Status = Track.ReplayStatus.None;
			track.Info.EndTime = DateTime.Now;

			//finish this track, get track info index and save it 
			trackManager.LoadTrackList();
			trackManager.TrackInfoList.Add(track.Info);
			trackManager.SaveTrackList();

			track = null;
			_lastPoint = null;

            // Clearing the id lets this track appear in the list from now on.
            WobConfigFactory.Instance.GlobalSettings.LastTrackId = string.Empty;
            WobConfigFactory.Instance.GlobalSettings.Save();
			IsRecording = false;
		}

		/// <summary>
		/// Whether log track
		/// </summary>
		public bool IsRecording
		{
			get { return _isRecording; }
			private set
			{
				if (_isRecording != value)
				{
					_isRecording = value;
					OnIsRecordingChanged();
				}
			}
		}

		/// <summary>
		/// IsRecording changed
		/// </summary>
		public event EventHandler IsRecordingChanged;

		/// <summary>
		/// Horizontal accuracy deadline
		/// </summary>
		public double MaxHoriAccuracy
		{
			set
			{
				_maxHoriAccuracy = value;
			}
		}

		/// <summary>
		/// Stationary distance deadline
		/// </summary>
		public double StationaryDistanceThreshold
		{
			set
			{
				_stationaryDistanceThreshold = value;
			}
		}

		GpsPoint _lastPoint;

		void OnLocationUpdated(object sender, LocationUpdatedEventAgrs e)
		{
			// A fix that is not a number is passed over: the track goes on from the last valid one.
			if (!e.NewLocation.IsValid)
				return;
			// A fix less accurate than the limit reuses the last point's location; if there is no
			// point yet, the fix is ignored.
			if (e.NewLocation.HorizontalAccuracy > _maxHoriAccuracy)
			{
				if (_lastPoint != null)
					e.NewLocation = _lastPoint.Location;
				else
					return;
			}

			if (_lastPoint != null)
			{
				double distance = GpsUtil.DistanceBetweenPoints(_lastPoint.Location, e.NewLocation);
				// While a job is active, small movements only move the last point, so no new
				// points build up during a stop.
				if (distance < _stationaryDistanceThreshold)
				{
					if (_lastPoint.ActivityType == ActivityType.Job)
					{
						_lastPoint.Location = e.NewLocation;
						return;
					}
				}
			}

			//Now we need to break this point being shown on the screen and being save to the disk
			var point = new GpsPoint();
			point.UpdateWith(e, currentActivity);
			AppendData(point);
			_lastPoint = point;
		}




		///<summary>
		///Record a new event activity. This could be a job or a disposal (ie: stop) or a driving to work (morning start probably)
		///Following points are recorded with this activity on the Gps track.
		///</summary>
		///<param name = "activity">The activity that is current happening. This is used during recording a GPS track. 
		///The recorder will log the points against this activity.</param> 
		public void RecordActivity(string activity)
		{
			CurrentActivity = activity;
		}

		/// <summary>
		///Add a Gps point into current Gps track, maybe add or not depending on the distance between it and the previous point.
		/// </summary>
		void AppendData(GpsPoint point)
		{
			// With an empty track there is no previous point for the direction to be computed
			// from.
			if (track.Points.Count == 0)
			{
				track.AppendData(point);
			}
			else
			{
				var previous = track.Points[track.Points.Count - 1];

					// A point at the same location replaces the last important point's GPS point
					// rather than being appended.
					if (previous.Location.Equals (point.Location))
					{
						track.ImportantPoints[track.ImportantPoints.Count - 1].GpsPoint = point;
					}
					else
					{
						track.AppendData(point);
					}
				// The direction of the previous point is set from the newest point, so the last
				// point never has one of its own.
				previous.Direction = previous.Location.DirectionTo(point.Location);
			}
		}

		/// <summary>
		/// Fire IsRecordingChanged
		/// </summary>
		void OnIsRecordingChanged()
		{
			var handler = IsRecordingChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
