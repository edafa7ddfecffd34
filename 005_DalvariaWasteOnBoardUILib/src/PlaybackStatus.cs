namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// Playback states; ErrorOccured marks a failed playback.
    /// </summary>
    public enum PlaybackStatus
    {
        Playing,        // playing audio
        Stopped,        // stopped audio
        ErrorOccured
    }
}
