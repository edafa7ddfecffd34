/*
 * Playback event data for an audio URL, built either with a playback status or with an error
 * message.
 */
using System;
using Foundation;

namespace Dalvaria.WasteOnBoard.UILib
{
    public class PlaybackStatusEventArgs : EventArgs
    {
		public PlaybackStatusEventArgs(NSUrl url, PlaybackStatus status)
		{
			Url = url;
			Status = status;
		}

        /// <summary>
        /// Error variant: Status keeps its enum default here, just as Error stays null when the
        /// status constructor is used.
        /// </summary>
        public PlaybackStatusEventArgs(NSUrl url, string error)
        {
            Url = url;
            Error = error;
        }

        public NSUrl Url { private set; get; }

        public PlaybackStatus Status { private set; get; }

        public string Error { private set; get; }

        public double CurrentTime { private set; get; }
    }
}
