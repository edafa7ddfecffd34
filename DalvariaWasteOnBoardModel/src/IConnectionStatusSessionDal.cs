using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A session DAL that reports the state of its connection to the back office; the session counts
	/// the reports (ConnectionSampleCount) and passes them on.
	/// </summary>
	public interface IConnectionStatusSessionDal
	{
		event EventHandler ConnectionStatusChanged;
	}
}
