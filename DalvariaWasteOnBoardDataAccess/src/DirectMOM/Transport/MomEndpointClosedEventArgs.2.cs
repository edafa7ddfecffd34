/*
 * Carries the status code and reason text reported when an endpoint closes, as event data; both
 * are set only by the constructor.
 */
using System;
using Square.SocketRocket;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport {
	public class MomEndpointClosedEventArgs : EventArgs {
		public MomEndpointClosedEventArgs(StatusCode code, string reason){
			Code = code;
			Reason = reason;
		}
		public StatusCode Code { get; private set; }
		public string Reason { get; private set; }
	}
}
