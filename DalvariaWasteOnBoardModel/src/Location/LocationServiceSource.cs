using System;

namespace Dalvaria.WasteOnBoard.Model.Location
{
	/// <summary>
	/// Marked with Flags, so values may be combined with bitwise operators.
	/// </summary>
	[Flags]
	public enum LocationServiceSource
	{
		None = 0, 
		Gps = 1, 
		WiFi = 2,
		GSM = 16,
		Other = 4,
		/// <summary>
		/// Replayed from a recorded track.
		/// </summary>
		From_GPX_Track = 8
	}
}
