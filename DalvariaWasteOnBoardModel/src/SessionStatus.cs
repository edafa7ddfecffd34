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
		Rejected,
		/// <summary>
		/// The login finished; the VIR and team checks decide what follows.
		/// </summary>
		LoginSuccessful,
		/// <summary>
		/// Logged in, but the VIR is not done yet.
		/// </summary>
		NotYetKnown,
		/// <summary>
		/// The run is on: jobs can be worked.
		/// </summary>
		Running,
		/// <summary>
		/// Waiting for the dispatcher before the run goes on.
		/// </summary>
		Paused,
		/// <summary>
		/// A log off failed and is tried again.
		/// </summary>
		LogOffRetrying
	}
}
