using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Square.SocketRocket;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
	/// <summary>
	/// The websocket connection of a MomServerTransport to the MOM server. A failure comes as
	/// DataError (an ErrorEventArgs), a close as ConnectionStateChanged with a
	/// MomEndpointClosedEventArgs.
	/// </summary>
	internal class MomConnection
	{
		private readonly WebSocket m_socket;

		public MomConnection(string url)
		{
			m_socket = new WebSocket(new Uri(url));
			m_socket.Opened += (sender, e) => SetConnected(true, EventArgs.Empty);
			m_socket.ReceivedMessage += (sender, message) => MessagesReceived?.Invoke(this, new MessagesEventArgs(new List<string> { message }));
			m_socket.Failed += (sender, error) =>
			{
				SetConnected(false, EventArgs.Empty);
				DataError?.Invoke(this, new ErrorEventArgs(error));
			};
			m_socket.Closed += (code, reason) => SetConnected(false, new MomEndpointClosedEventArgs(code, reason));
		}

		public bool IsConnected { get; private set; }

		public event EventHandler DataError;

		public event EventHandler ConnectionStateChanged;

		public event EventHandler<MessagesEventArgs> MessagesReceived;

		public void Open()
		{
			m_socket.Open();
		}

		public Task Send(string message)
		{
			return m_socket.Send(message);
		}

		public void Close()
		{
			m_socket.Close();
			SetConnected(false, new MomEndpointClosedEventArgs(StatusCode.Normal, null));
		}

		private void SetConnected(bool connected, EventArgs e)
		{
			if (IsConnected == connected)
				return;
			IsConnected = connected;
			ConnectionStateChanged?.Invoke(this, e);
		}
	}

	/// <summary>
	/// The messages (texts) a MomConnection received.
	/// </summary>
	internal class MessagesEventArgs : EventArgs
	{
		public MessagesEventArgs(IList<string> messages)
		{
			Messages = messages;
		}

		public IList<string> Messages { get; private set; }
	}

	/// <summary>
	/// Messages waiting to go out over the connection, oldest first; safe across threads. Kept with
	/// the session, as the transport is.
	/// </summary>
	[Serializable]
	internal class SendQueue
	{
		private readonly Queue<DcsMessage> m_items = new Queue<DcsMessage>();

		public void Enqueue(DcsMessage message)
		{
			lock (m_items)
				m_items.Enqueue(message);
		}

		public bool TryDequeue(out DcsMessage message)
		{
			lock (m_items)
				message = m_items.Count > 0 ? m_items.Dequeue() : null;
			return message != null;
		}
	}
}
