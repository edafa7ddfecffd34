using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Carries the old and new session status, and a message can be attached.
	/// </summary>
	public class StatusChangedEventArgs : EventArgs
	{
    	public StatusChangedEventArgs(SessionStatus oldStatus, SessionStatus newStatus)
    	{
    	}

    	public string Message
    	{
      		set { }
    	}
  	}
}
