/*
 * Nested event data for AudioPlaybackManager that pairs the URL of the audio being played with its
 * current playback position, both fixed when the arguments are constructed.
 */
namespace Dalvaria.WasteOnBoard.UILib
{
    using System;
    using AVFoundation;
    using Foundation;
    using Dalvaria.WasteOnBoard.Util;

    public partial class AudioPlaybackManager
    {
        public class PlaybackProgressEventArgs : EventArgs
        {
            public PlaybackProgressEventArgs(NSUrl url, double currentTime)
            {
                Url = url;
                CurrentTime = currentTime;
            }

            public NSUrl Url { get; private set; }

            public double CurrentTime { get; private set; }
        }
    }
}
