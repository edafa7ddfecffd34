/*
 * Plays one audio URL at a time through a single AVAudioPlayer and reports progress as
 * PlaybackStatus values through PlaybackStatusChanged. Play stops and drops any earlier player,
 * creates a new one for the URL, sets the shared AVAudioSession to the playback category and
 * activates it, and hooks the session's interruption events before starting. When the player
 * cannot be created or prepared, OnErrorOccured logs the failure and reports Stopped.
 * SharedInstance returns a lazily created shared object, but the public constructor also allows
 * separate ones.
 */
using System;
using AVFoundation;
using Foundation;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// Audio playback manager.
	/// </summary>
	public partial class AudioPlaybackManager
	{
		private static readonly string LogSource = typeof(AudioPlaybackManager).Name;

		/// <summary>
		/// Created on the first read of SharedInstance, with no locking around the null check.
		/// </summary>
		private static AudioPlaybackManager s_instance = null;

		private AVAudioSession m_audioSession = null;
		/// <summary>
		/// The single player owned by this object. Play replaces it, and Stop and
		/// HandleEndInterruption act on it.
		/// </summary>
		private AVAudioPlayer m_player = null;
		private NSUrl m_currentUrl = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="UILib.AudioPlaybackManager"/> class.
		/// </summary>
		public AudioPlaybackManager ()
		{
			
		}

		/// <summary>
		/// Gets the shared instance.
		/// </summary>
		/// <value>The shared instance.</value>
		public static AudioPlaybackManager SharedInstance
		{
			get
			{ 
				if (s_instance == null) {
					s_instance = new AudioPlaybackManager ();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Gets the current url.
		/// </summary>
		/// <value>The current URL.</value>
		public NSUrl CurrentUrl
		{
			get { 
				return m_currentUrl;
			}
		}

		/// <summary>
		/// Play the audio at the specified url.
		/// </summary>
		/// <param name="url">Audio url.</param>
		public void Play(NSUrl url) 
		{
			NSError error;

			// The URL is stored before the player is created, so CurrentUrl and every later event
			// carry it even when loading fails.
			m_currentUrl = url;

			// we populate an AVAudioPlayer with the our stream.
			if (m_player != null) {
				// Any earlier player is stopped and dropped first, so its sound does not keep
				// playing under the new one.
				if (m_player.Playing)
					m_player.Stop ();
				m_player = null;
				GC.Collect();
			}

			// If creation fails, the error is reported and Play returns before any handler or
			// session setup.
			m_player = AVAudioPlayer.FromUrl(m_currentUrl, out error);
			if (error != null) {
				OnErrorOccured (error.Description);
				return;
			}
			// Reaching the end of the audio is reported as PlaybackCompleted.
			m_player.FinishedPlaying += HandleFinishedPlaying;

			// Failures to set the category or activate the session are only logged at Info level;
			// playback still goes ahead.
			m_audioSession = AVAudioSession.SharedInstance ();
            var err = m_audioSession.SetCategory (AVAudioSession.CategoryPlayback);
            if (err != null) {
                Logger.Info (LogSource, $"Error setting audio session category : {err}");
            }
            err = m_audioSession.SetActive (true);
            if (err != null) {
                Logger.Info (LogSource, $"Error making audio session active : {err}");
            }

			// we receive the event notifications from the AVAudioSession object
			m_audioSession.BeginInterruption -= HandleBeginInterruption;
			// Removing the handler before adding it leaves one subscription on the shared session,
			// however many times Play runs.
			m_audioSession.BeginInterruption += HandleBeginInterruption;
            m_audioSession.EndInterruption -= HandleEndInterruption;
            m_audioSession.EndInterruption += HandleEndInterruption;

			// These logging handlers belong to this player and go away with it when the next Play
			// replaces it.
			m_player.BeginInterruption += (sender, e) => Logger.Info(LogSource, "BeginInterruption on audio player");
			m_player.EndInterruption += (sender, e) => Logger.Info(LogSource, "EndInterruption on audio player");

			// Playing is reported before Play is called. If preparing fails, listeners get Stopped
			// through OnErrorOccured instead.
			if (m_player.PrepareToPlay()) {
				OnStatusChanged (PlaybackStatus.Playing);
				m_player.Play ();
			} else {
				OnErrorOccured ("Audio player can not prepare to play");
			}
		}

		/// <summary>
		/// Stops the current player without raising a status event and keeps the player and
		/// CurrentUrl. Before any Play it does nothing.
		/// </summary>
		public void Stop() {
			if (m_player != null) {
                    m_player.Stop();
			}
		}

		void HandleFinishedPlaying (object sender, AVStatusEventArgs e)
		{
			this.OnStatusChanged (PlaybackStatus.PlaybackCompleted);
		}
       
		/// <summary>
		/// Listeners see InterruptionEnded first. If PlayAtTime at the device's current time
		/// succeeds they then see Playing; otherwise the error path reports Stopped.
		/// </summary>
		void HandleEndInterruption (object sender, EventArgs e)
		{
			this.OnStatusChanged (PlaybackStatus.InterruptionEnded);
            if (m_player.PlayAtTime(m_player.DeviceCurrentTime)) {
                OnStatusChanged(PlaybackStatus.Playing);
            } else {
                OnErrorOccured("Audio player can not prepare to play");
            }
		}

		/// <summary>
		/// Only reports InterruptionBegan; the player is not touched here.
		/// </summary>
		void HandleBeginInterruption (object sender, EventArgs e)
		{
			this.OnStatusChanged (PlaybackStatus.InterruptionBegan);
		}

		/// <summary>
		/// Each event carries the current URL together with the new status.
		/// </summary>
		private void OnStatusChanged(PlaybackStatus status) 
		{
			// Status changes are logged at Debug level, and events are always raised.
			Logger.Debug (LogSource, "Player status changed : " + status);

			if (PlaybackStatusChanged != null) {
				var args = new PlaybackStatusEventArgs (m_currentUrl, status);
				PlaybackStatusChanged (this, args);
			}
		}

		/// <summary>
		/// Wraps the message in an Exception for the Error log, then reports Stopped, so every
		/// failure ends with a Stopped event.
		/// </summary>
		private void OnErrorOccured(string error) {
			Logger.Error (LogSource, new Exception (error));
            OnStatusChanged (PlaybackStatus.Stopped);
		}

		private void OnUpdateProgress (double currentTime)
		{
			if (PlaybackProgressUpdated != null) {
				var args = new PlaybackProgressEventArgs (m_currentUrl, currentTime);
				PlaybackProgressUpdated (this, args);
			}
		}
			
		public event EventHandler<PlaybackStatusEventArgs> PlaybackStatusChanged;

		public event EventHandler<PlaybackProgressEventArgs> PlaybackProgressUpdated;
	}
}
