using System;
using System.Threading;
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
		
		/// <summary>
		/// The port is the serial cable; it opens on Connect.
		/// </summary>
		public SerialPortDataProvider(string portName, int baudRate, int dataBits)
		{
			m_serialPort = new BeltetecSerialPort { PortName = portName, BaudRate = baudRate, DataBits = dataBits };
			m_serialPort.StatusChanged += HandlePortStatusChanged;
			Name = portName;
		}

		/// <summary>
		/// The port's status is the provider's; a port that closes or fails while it is not being
		/// closed is connected again after the interval.
		/// </summary>
		private void HandlePortStatusChanged(object sender, SerialPortStatusChangedEventArgs e)
		{
			switch (e.Status) {
			case SerialPortStatus.Opening:
				ChangeStatus(PeripheryDeviceStatus.Connecting, e.Message);
				break;
			case SerialPortStatus.Opened:
				ChangeStatus(PeripheryDeviceStatus.Connected, e.Message);
				break;
			case SerialPortStatus.Closed:
				ChangeStatus(PeripheryDeviceStatus.Disconnected, e.Message);
				if (m_isClosing == 0)
					ReconnectAfterInterval();
				break;
			case SerialPortStatus.ErrorOccured:
				RaiseError(e.Message, null);
				ReconnectAfterInterval();
				break;
			}
		}

		internal ISerialPort SerialPort { get { return m_serialPort; } }
		
		/// <summary>
		/// Ensures not disposed.
		/// </summary>
		private void EnsureNotDisposed()
		{
			if (m_serialPort == null)
				throw new ObjectDisposedException(GetType().Name);
		}
		
		/// <summary>
		/// Connects to external device and subscribe the incoming data event.
		/// </summary>
		private void Open()
		{
			EnsureNotDisposed();
			Interlocked.Exchange(ref m_isClosing, 0);
			m_serialPort.DataReceived -= m_serialPort_DataReceived;
			m_serialPort.ErrorReceived -= m_serialPort_ErrorReceived;
			m_serialPort.DataReceived += m_serialPort_DataReceived;
			m_serialPort.ErrorReceived += m_serialPort_ErrorReceived;
			try {
				m_serialPort.Open();
			} catch (Exception ex) {
				RaiseError("Can't open " + m_serialPort.PortName, ex);
			}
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
			if (m_serialPort == null || Interlocked.Exchange(ref m_isClosing, 1) != 0)
				return;
			CancelReconnect();
			m_serialPort.DataReceived -= m_serialPort_DataReceived;
			m_serialPort.ErrorReceived -= m_serialPort_ErrorReceived;
			lock (m_serialPort)
				DoClosePort();
		}
		
		private void DoClosePort()
		{
			if (m_serialPort.IsOpen)
				m_serialPort.Close();
			else
				ChangeStatus(PeripheryDeviceStatus.Disconnected, null);
		}

		private void m_serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
		{
			RaiseError("Serial port error", null);
		}

		/// <summary>
		/// Reads what the port holds and hands it on.
		/// </summary>
		private void m_serialPort_DataReceived(object sender, EventArgs e)
		{
			ISerialPort port = m_serialPort;
			if (port == null)
				return;
			lock (port) {
				int count = port.BytesToRead;
				if (count <= 0)
					return;
				byte[] buff = new byte[count];
				int read = port.Read(buff, 0, count);
				if (read > 0)
					AppendData(buff, read);
			}
		}
		
		public override void Connect()
		{
			Open();
		}
		
		public override void Disconnect()
		{
			Close();
		}

		public override bool IsStillConnected()
		{
			// Connected means the port exists and reports itself open.
			return m_serialPort != null && m_serialPort.IsOpen;
		}

		public override void Dispose()
		{
			if (m_serialPort == null)
				return;
			Close();
			m_serialPort.StatusChanged -= HandlePortStatusChanged;
			m_serialPort = null;
			base.Dispose();
		}

		public override void Send(byte[] data)
		{
			EnsureNotDisposed();
			base.Send(data);
			m_serialPort.Send(data, 0, data.Length);
		}
	}
}
