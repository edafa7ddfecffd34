/*
 * Event data holding the old and new session status, fixed at construction, and a Message any
 * holder may set later.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	public class StatusChangedEventArgs : EventArgs
	{
    	public StatusChangedEventArgs(SessionStatus oldStatus, SessionStatus newStatus)
    	{
    		OldStatus = oldStatus;
    		NewStatus = newStatus;
    	}

    	public SessionStatus OldStatus { get; private set; }

    	public SessionStatus NewStatus { get; private set; }

    	public string Message
    	{
      		get; set;
    	}
  	}
}
