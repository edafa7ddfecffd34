using System;
using System.Diagnostics;
using System.Threading;

using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
    public partial class TrackPathSimulator : LocationProvider
    {
		/// <summary>
		/// Track being simulated.
		/// </summary>
		private readonly Track m_track;

        /// <summary>
        /// Current position
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_currentGpsPointIndex;

		/// <summary>
		/// The timer.
		/// </summary>
		private readonly Timer m_timer;

		/// <summary>
		/// PlaybackSpeed
		/// </summary>
		private int m_playbackSpeed;

        public TrackPathSimulator(Track track)
        {
            m_track = track;

            // Playback always begins at the first point of the track.
            CurrentGpsPointIndex = 0;
            m_playbackSpeed = 1;
            Source = LocationServiceSource.From_GPX_Track;
            // Created with no due time, so the timer stays idle until something calls Change; Stop
            // parks it again with Timeout.Infinite.
            m_timer = new Timer(TimerCallback);
            Logger.Debug(LogSource, "Constructor");
        }

        public Track GpsTrack
        {
            get { return m_track; }
        }

        /// <summary>
        /// Seconds between two played points (before the playback speed); 0 plays each point after
        /// its recorded gap.
        /// </summary>
        public double Interval { get; set; }

        /// <summary>
        /// Plays the track again from its first point, with the current settings.
        /// </summary>
        public void Restart()
        {
            Stop();
            if (Enabled)
                m_timer.Change(0, Timeout.Infinite);
        }

		/// <summary>
		/// Gets the index of the current point in the track.
		/// </summary>
		/// <value>The current point index.</value>
		public int CurrentGpsPointIndex
        {
            get { return m_currentGpsPointIndex; }
            private set { m_currentGpsPointIndex = value; }
        }

		/// <summary>
		/// On enabled status change.
		/// </summary>
		protected override void OnEnabledChanged()
        {
            if (!Enabled)
            {
                Stop();
            }
            else
            {
                m_timer.Change(0, Timeout.Infinite);
            }
        }

		/// <summary>
		/// Stop this instance.
		/// </summary>
		private void Stop()
        {
            // Rewinds to the first point, so re-enabling replays the track from the start rather
            // than resuming.
            CurrentGpsPointIndex = 0;
            m_timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

		/// <summary>
		/// Gets or Sets playback speed. If the track is officially 30mins, a playback speed of 10 would mean
        /// it played in 3mins
		/// </summary>
		/// <value>The playback speed.</value>
		public int PlaybackSpeed
        {
            get { return m_playbackSpeed; }
            set
            {
                var oldSpeed = m_playbackSpeed;
                m_playbackSpeed = value;

                // Only a real change logs and raises the notification, so assigning the same speed
                // twice is silent.
                if (m_playbackSpeed != oldSpeed)
                {
                    Logger.Debug(LogSource, "PlaybackSpeed changed from {0} to {1}", oldSpeed, value);

                    OnPlaybackSpeedChanged();
                }
            }
        }

		/// <summary>
		/// Event handler for PlaybackSpeedChanged.
		/// </summary>
		public event EventHandler PlaybackSpeedChanged;

		private void OnPlaybackSpeedChanged()
		{
			var handler = PlaybackSpeedChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Timers the callback.
		/// </summary>
		/// <param name="state">Thsi is a countdown timer each time callback is invoked</param>
		private void TimerCallback(object state)
        {
            // Publishes the current point and then schedules the next one after the interval (when
            // set, else the recorded gap) divided by the playback speed. Example: points 30 s apart at speed 10 give a 3000 ms
            // delay.
            var loc = m_track.Points[CurrentGpsPointIndex].Location;

            Logger.Debug(LogSource,"Current location  time {0}", loc.Time.ToLongTimeString());

            Location = loc;
            CurrentGpsPointIndex++;
            // The last point ends the playback.
            if (CurrentGpsPointIndex >= m_track.Points.Count)
            {
                Stop();
                return;
            }
            var nextLoc = m_track.Points[CurrentGpsPointIndex].Location;
            // A speed of zero gives an infinite delta, and casting that to int below does not give
            // a usable delay.
            var msDelta = (Interval > 0 ? Interval * 1000 : nextLoc.Time.Subtract(loc.Time).TotalMilliseconds) / m_playbackSpeed;

            // Equal or backwards timestamps give a delta of zero or less, which ends playback and
            // rewinds to the start.
            if (msDelta > 0)
            {
                m_timer.Change((int)msDelta, Timeout.Infinite);
            }
            else
            {
                Stop();
            }
        }

        private static readonly string LogSource = "TrackPathSimulator";
    }
}
