namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>The part of the app the session is in.</summary>
	public enum AppState
	{
		Home,
		Vehicle,
		Calendar
	}
}
