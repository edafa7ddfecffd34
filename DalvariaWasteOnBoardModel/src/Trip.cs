namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// The driver's trip of the day.
	/// </summary>
	[System.Serializable]
	public class Trip
	{
		/// <summary>
		/// "N" normal, "S" self-service or "H" household routes.
		/// </summary>
		public string RouteType { get; set; }
	}
}
