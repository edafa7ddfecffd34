using System;
using Dalvaria.WasteOnBoard.Util.SerialPort;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	/// <summary>
	/// A serial data provider for weighting scales
	/// </summary>
	public class SerialPortDataProvider : DataProvider
	{
		private static readonly string LogSource = null;

		private ISerialPort m_serialPort;
		/// <summary>
		/// An int closing flag, the same pattern the TCP provider uses.
		/// </summary>
		private int m_isClosing;

		/// <summary>
		/// Defaults to eight data bits.
		/// </summary>
		public SerialPortDataProvider (string portName, int baudRate) : this(portName, baudRate, 8)
		{
		}
		
		public SerialPortDataProvider(string portName, int baudRate, int dataBits)
		{
		}

		private void HandlePortStatusChanged(object sender, SerialPortStatusChangedEventArgs e)
		{
		}

		internal ISerialPort SerialPort { get { return m_serialPort; } }
		
		/// <summary>
		/// Ensures not disposed.
		/// </summary>
		private void EnsureNotDisposed()
		{
		}
		
		/// <summary>
		/// Connects to external device and subscribe the incoming data event.
		/// </summary>
		private void Open()
		{
		}
		
		/// <summary>
		/// Close the port if opened
		/// </summary>
		/// <remarks>
		/// Do not call this method in main thread, 
		/// because it may deadlock when a serial data event is coming in another background thread.
		/// 
		/// If this method is called in main thread, it will block until no serial data event.
		/// </remarks>
		private void Close()
		{
		}
		
		private void DoClosePort()
		{
		}

		private void m_serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
		{
		}

		private void m_serialPort_DataReceived(object sender, EventArgs e)
		{
		}
		
		public override void Connect()
		{
		}
		
		public override void Disconnect()
		{
		}

		public override bool IsStillConnected()
		{
			// Connected means the port exists and reports itself open.
			return m_serialPort != null && m_serialPort.IsOpen;
		}

		public override void Dispose()
		{
		}

		public override void Send(byte[] data)
		{
		}
	}
}
