using System;
using System.Net.Sockets;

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
		}
		
		public string HostName { get { return m_hostName; } }
		public int Port { get { return m_port; } }

		
		public override void Connect()
		{
		}

		public override bool IsStillConnected()
		{
			// False before the first connection and after the client is dropped; otherwise follows
			// the client's own connected flag.
			return m_tcpClient != null && m_tcpClient.Connected;
		}

		private void OnConnectCallback(IAsyncResult ar)
		{
		}

		private void OnReceivedData(IAsyncResult ar)
		{
		}
		
		private void ParsePayload(string data)
		{
		}

		public override void Disconnect()
		{
		}

		public override void Dispose()
		{
		}

		public override void Send(byte[] data)
		{
		}
	}
}
