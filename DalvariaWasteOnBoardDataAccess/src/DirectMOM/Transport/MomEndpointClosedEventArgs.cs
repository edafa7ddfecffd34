/*
 * Event data for a closed transport endpoint: the constructor stores the SocketRocket status code
 * and reason once, and private setters keep both read-only to handlers.
 */
using System;
using Square.SocketRocket;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
    public class MomEndpointClosedEventArgs : EventArgs
    {
        public MomEndpointClosedEventArgs(StatusCode code, string reason)
            : base()
        {
            Code = code;
            Reason = reason;
        }

        public StatusCode Code { get; private set; }
        public string Reason { get; private set; }
    }
}
