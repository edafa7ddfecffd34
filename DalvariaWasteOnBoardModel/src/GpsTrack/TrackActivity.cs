namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	/// <summary>
	/// What the truck was doing when a point was recorded; GpsPoint.Activity maps these to an
	/// ActivityType.
	/// </summary>
	public static class TrackActivity
	{
		public const string ToWork = "ToWork";
		public const string AfterWork = "AfterWork";
		public const string JobStart = "JobStart";
		public const string JobEnd = "JobEnd";
		public const string JobPointAtStop = "JobPointAtStop";
		public const string JobPointInTransit = "JobPointInTransit";
		public const string Emptying = "Emptying";
		public const string DisposalStop = "DisposalStop";
		public const string TruckDown = "TruckDown";
	}

	/// <summary>
	/// Which leg of the working day a track records (TrackInfo.LegIndex).
	/// </summary>
	public static class LegIndex
	{
		public const int ToWork = 0;
		public const int Disposal = 1;
		public const int AfterWork = 2;
	}
}
