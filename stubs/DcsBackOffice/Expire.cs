// Part of the DCS back-office stand-in: `expire` on its console ends the session key of the device that logged
// on last, as the back office does when a session times out; the device's next exchange under that key is
// refused (401), which the app reads as its session having expired.
namespace DcsBackOffice
{
	public partial class BackOffice
	{
		[Command("expire")]
		private void Expire(string arguments)
		{
			var session = LoggedOnDevice;
			if (session == null)
			{
				Print("expire: no device is logged on");
				return;
			}
			lock (m_syncRoot)
			{
				m_sessions.Remove(session.Key);
				LoggedOnDevice = null;
			}
			Print(string.Format("session {0} of truck {1} ended", session.Key, session.TruckNumber));
		}
	}
}
