// Stand-in for Square.SocketRocket, the iOS websocket client binding the app was built against.
// This file holds the close status code a closed endpoint reports (WebSocket.cs the connection). The
// numbers are the websocket close codes of RFC 6455, the same ones
// System.Net.WebSockets.WebSocketCloseStatus carries, so a code taken from a ClientWebSocket
// converts by cast.

namespace Square.SocketRocket
{
	/// <summary>
	/// Why a websocket connection was closed.
	/// </summary>
	public enum StatusCode
	{
		Normal = 1000,
		GoingAway = 1001,
		ProtocolError = 1002,
		UnsupportedData = 1003,
		NoStatusReceived = 1005,
		AbnormalClosure = 1006,
		InvalidPayloadData = 1007,
		PolicyViolation = 1008,
		MessageTooBig = 1009,
		MandatoryExtension = 1010,
		InternalServerError = 1011
	}
}
