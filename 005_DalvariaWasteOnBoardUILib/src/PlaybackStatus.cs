namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// The states AudioPlaybackManager reports through PlaybackStatusChanged.
	/// </summary>
	public enum PlaybackStatus
	{
		Stopped,
		Playing,
		PlaybackCompleted,
		InterruptionBegan,
		InterruptionEnded
	}
}
