using System;
using System.Net.Sockets;
using System.Threading;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	/// <summary>
	/// Demostrates how to use TCP/IP communication to get data from weighting scales.
	/// </summary>
	public class TcpDataProvider : DataProvider
	{
		private static readonly string LogSource = null;
		private readonly string m_hostName;
		private readonly int m_port;
		private TcpClient m_tcpClient;
		private readonly byte[] m_buffer;
		/// <summary>
		/// Held as an int rather than a bool, which allows atomic exchange when closing.
		/// </summary>
		private int m_isClosing;
		
		public TcpDataProvider (string hostName, int port)
		{
			m_hostName = hostName;
			m_port = port;
			m_buffer = new byte[1024];
			Name = hostName + ":" + port;
		}
		
		public string HostName { get { return m_hostName; } }
		public int Port { get { return m_port; } }

		
		/// <summary>
		/// Starts connecting to the host and port; the status tells when the connection stands.
		/// </summary>
		public override void Connect()
		{
			if (Status == PeripheryDeviceStatus.Connecting || Status == PeripheryDeviceStatus.Connected)
				return;
			Interlocked.Exchange(ref m_isClosing, 0);
			ChangeStatus(PeripheryDeviceStatus.Connecting, null);
			var client = new TcpClient();
			m_tcpClient = client;
			try {
				client.BeginConnect(m_hostName, m_port, OnConnectCallback, client);
			} catch (Exception ex) {
				ConnectionLost(client, "Can't connect", ex);
			}
		}

		public override bool IsStillConnected()
		{
			// False before the first connection and after the client is dropped; otherwise follows
			// the client's own connected flag.
			return m_tcpClient != null && m_tcpClient.Connected;
		}

		private void OnConnectCallback(IAsyncResult ar)
		{
			var client = (TcpClient)ar.AsyncState;
			try {
				client.EndConnect(ar);
				ChangeStatus(PeripheryDeviceStatus.Connected, "Connected");
				client.GetStream().BeginRead(m_buffer, 0, m_buffer.Length, OnReceivedData, client);
			} catch (Exception ex) {
				ConnectionLost(client, "Can't connect", ex);
			}
		}

		/// <summary>
		/// Hands on what was read and reads on; the peer closing the connection ends it.
		/// </summary>
		private void OnReceivedData(IAsyncResult ar)
		{
			var client = (TcpClient)ar.AsyncState;
			try {
				int read = client.GetStream().EndRead(ar);
				if (read > 0) {
					AppendData(m_buffer, read);
					client.GetStream().BeginRead(m_buffer, 0, m_buffer.Length, OnReceivedData, client);
					return;
				}
				ConnectionLost(client, "Closed by the peer", null);
			} catch (Exception ex) {
				ConnectionLost(client, "Connection failed", ex);
			}
		}

		/// <summary>
		/// Unless it is closed on purpose, a lost connection is reported (an exception as an error)
		/// and connected again after the interval.
		/// </summary>
		private void ConnectionLost(TcpClient client, string message, Exception ex)
		{
			client.Close();
			if (m_isClosing != 0 || client != m_tcpClient)
				return;
			m_tcpClient = null;
			if (ex != null)
				RaiseError(message + " " + m_hostName + ":" + m_port, ex);
			else
				ChangeStatus(PeripheryDeviceStatus.Disconnected, message);
			ReconnectAfterInterval();
		}
		
		private void ParsePayload(string data)
		{
		}

		public override void Disconnect()
		{
			if (Interlocked.Exchange(ref m_isClosing, 1) != 0)
				return;
			CancelReconnect();
			ChangeStatus(PeripheryDeviceStatus.Disconnecting, null);
			m_tcpClient?.Close();
			m_tcpClient = null;
			ChangeStatus(PeripheryDeviceStatus.Disconnected, "Disconnected");
		}

		public override void Dispose()
		{
			Disconnect();
			base.Dispose();
		}

		public override void Send(byte[] data)
		{
			base.Send(data);
			try {
				m_tcpClient.GetStream().Write(data, 0, data.Length);
			} catch (Exception ex) {
				RaiseError("Can't send", ex);
			}
		}
	}
}
