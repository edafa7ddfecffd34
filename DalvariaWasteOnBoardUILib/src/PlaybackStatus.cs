namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// Playback states; ErrorOccured marks a failed playback.
    /// </summary>
    public enum PlaybackStatus
    {
        Playing,        // playing audio
        Stopped,        // stopped audio
        ErrorOccured,
        PlaybackCompleted,  // reached the end of the audio
        InterruptionBegan,  // the audio session was interrupted
        InterruptionEnded   // the interruption is over
    }
}
