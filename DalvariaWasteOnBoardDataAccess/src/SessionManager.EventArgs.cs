/*
 * Declares an EventArgs subclass nested in the partial SessionManager class, constructed from a
 * SessionInfo.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess
{
    public partial class SessionManager
    {
        public class SessionEventArgs : EventArgs
        {
            public SessionEventArgs(SessionInfo info)
            	: base()
            {
            }
        }
	}
}
