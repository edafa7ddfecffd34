// Stand-in for Square.SocketRocket's websocket client (the iOS binding the app was built against).
// It holds only what the project calls (DirectMOM's MomConnection): open a connection to a URL,
// send text, close it, and hear of it being opened, a text message, a failure or the close. A real
// connection hands on to System.Net.WebSockets.ClientWebSocket.

using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Square.SocketRocket
{
	/// <summary>
	/// A websocket connection; the events come on a worker thread.
	/// </summary>
	public class WebSocket
	{
		readonly Uri _url;
		readonly ClientWebSocket _socket = new ClientWebSocket();
		readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

		public WebSocket(Uri url)
		{
			_url = url;
		}

		public event EventHandler Opened;
		public event EventHandler<string> ReceivedMessage;
		public event EventHandler<Exception> Failed;
		public event Action<StatusCode, string> Closed;

		/// <summary>
		/// Connects, then reads messages until the connection closes or fails.
		/// </summary>
		public async void Open()
		{
			try
			{
				await _socket.ConnectAsync(_url, CancellationToken.None).ConfigureAwait(false);
				Opened?.Invoke(this, EventArgs.Empty);
				var buffer = new byte[8192];
				var text = new StringBuilder();
				while (true)
				{
					var result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						Closed?.Invoke((StatusCode)(int)(result.CloseStatus ?? WebSocketCloseStatus.Empty), result.CloseStatusDescription);
						return;
					}
					text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
					if (result.EndOfMessage)
					{
						ReceivedMessage?.Invoke(this, text.ToString());
						text.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				Failed?.Invoke(this, ex);
			}
		}

		public async Task Send(string message)
		{
			await _sendLock.WaitAsync().ConfigureAwait(false);
			try
			{
				await _socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).ConfigureAwait(false);
			}
			finally
			{
				_sendLock.Release();
			}
		}

		public void Close()
		{
			if (_socket.State == WebSocketState.Open)
				_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).Wait();
		}
	}
}
