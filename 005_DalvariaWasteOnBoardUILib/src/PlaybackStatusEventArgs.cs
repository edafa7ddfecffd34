using System;
using Foundation;

namespace Dalvaria.WasteOnBoard.UILib
{
    public class PlaybackStatusEventArgs : EventArgs
    {
		public PlaybackStatusEventArgs(NSUrl url, PlaybackStatus status)
		{
		}

        /// <summary>
        /// This overload carries an error message instead of a PlaybackStatus, for when playback
        /// fails.
        /// </summary>
        public PlaybackStatusEventArgs(NSUrl url, string error)
        {
        }

        public double CurrentTime { private set; get; }
    }
}
