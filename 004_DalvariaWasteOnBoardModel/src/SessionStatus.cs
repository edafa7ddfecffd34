namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Session lifecycle from start through login and logoff.
	/// </summary>
	public enum SessionStatus
	{
		Init,
		LoggingIn,
		LoggedIn,
		LoggingOff,
		LoggedOffSucc,
		LoggedOffFail,
		Expired,
		/// <summary>
		/// The backend refused the session until the app is updated.
		/// </summary>
		UpdateRequired,
		Rejected
	}
}
