/*
 * Serves an ISerialPort over the cable manager RscMgr, held in one static field shared by every
 * instance. Open raises Opening, then DoOpen creates the manager on first use and opens the port.
 * The manager calls back through the nested delegate to raise DataReceived, refresh pin flags, and
 * set Opened or Closed when the cable comes or goes. Read, Send, BytesToRead and Close call the
 * shared manager directly, so they need a manager created by an earlier Open.
 */
using System;
using System.Threading;
using Foundation;
using ObjCRuntime;
using Beltetec;

namespace Dalvaria.WasteOnBoard.Util.SerialPort
{
	public class BeltetecSerialPort : ISerialPort
	{
		private static Beltetec.RscMgr s_rscMgr = null;
		/// <summary>
		/// Set only by the instance that creates the shared manager, so every manager callback
		/// reaches that first instance.
		/// </summary>
		private Beltetec.RscMgrDelegate m_delegate;

		// bit mask for modem stats
		private const int MODEM_STAT_CTS = 0x01;
		private const int MODEM_STAT_RI = 0x02;
		private const int MODEM_STAT_DSR = 0x04;
		private const int MODEM_STAT_DCD = 0x08;

		//bit mask of modem control
		private const int MODEM_STAT_RTS = 0x01;
		private const int MODEM_STAT_DTR = 0x02;

		public BeltetecSerialPort()
		{
		}

		private static readonly string LogSource = null;

		public string ReadableName
		{
			get { return "iPhoneSerialPort"; }
		}

		public event EventHandler<SerialErrorReceivedEventArgs> ErrorReceived;

		public event EventHandler<SerialPortStatusChangedEventArgs> StatusChanged;

		public event EventHandler DataReceived;

		public void Open()
		{
			Logger.Debug(LogSource, "Opening " + this.PortName);
			ChangeStatus(SerialPortStatus.Opening, null);
			// The first open creates the manager on a new thread and returns at once. Callers
			// learn the result from StatusChanged, not from Open.
			if (s_rscMgr == null) {
				new Thread(new ThreadStart(DoOpen)).Start();
			} else {
				DoOpen();
			}
		}

		private void DoOpen()
		{
			if (s_rscMgr == null) {
				Logger.Debug(LogSource, "Creating RscMgr instance");
				m_delegate = new MyRscMgrDelegate(this);
				s_rscMgr = new RscMgr();
				s_rscMgr.Init(m_delegate);
				Logger.Debug(LogSource, "Created RscMgr instance");
			}

			// Only 8 data bits, one stop bit and no parity are accepted; anything else is reported
			// as an error status. The baud rate is already set when these checks fail.
			s_rscMgr.SetBaud((uint) BaudRate);
			// DataBits, StopBits and Parity are checked in that order; the first failing check
			// sets the error status and DoOpen stops there.
			if (DataBits != 8) {
				ChangeStatus(SerialPortStatus.ErrorOccured, "DataBits not supported");
				return;
			}

			if (StopBits != StopBits.One) {
				ChangeStatus(SerialPortStatus.ErrorOccured, "StopBits not supported");
				return;
			}

			if (Parity != Parity.None) {
				ChangeStatus(SerialPortStatus.ErrorOccured, "Parity not supported and parity checking not enabled");
				return;
			}

			Logger.Debug(LogSource, "Opening port " + this.PortName);
			Beltetec.rsp_stat rs = s_rscMgr.Open();

			if (rs != Beltetec.rsp_stat.RscSuccess) {
				ChangeStatus(SerialPortStatus.ErrorOccured, "Can't Open Beltetec Cable, error:" + rs.ToString());

				Logger.Error(LogSource, new Exception("Can't open cable"));
			} else {
				Logger.Info(LogSource, "Opened cable");
				ChangeStatus(SerialPortStatus.Opened, "Port opened");
				IsOpen = true;
			}
		}

		private void OnDataReceived()
		{
			if (DataReceived != null) {
				DataReceived(this, new EventArgs());
			}
		}

		public SerialPortStatus Status { get; private set; }

		public string LastStatusMessage { get; private set; }

		/// <summary>
		/// A status equal to the current one is ignored, message included: a second Opened, e.g.
		/// from CableConnected, raises no event.
		/// </summary>
		private void ChangeStatus(SerialPortStatus status, string message)
		{
			if (status != Status)
			{
				Status = status;
				LastStatusMessage = message;
				if (StatusChanged != null)
				{
					StatusChanged(this, new SerialPortStatusChangedEventArgs(Status, LastStatusMessage));
				}
			}
		}

		private void UpdatePinStatus()
		{
			uint modemStats;
			// Each flag tests one bit: a status of 0x05 gives CTS true (0x01), DSR true (0x04) and
			// DCD false (0x08 clear).
			if (s_rscMgr.GetModemStatus(out modemStats) == rsp_stat.RscSuccess)
			{
				CtsHolding = ((MODEM_STAT_CTS & modemStats) > 0);
				DsrHolding = ((MODEM_STAT_DSR & modemStats) > 0);
				CDHolding = ((MODEM_STAT_DCD & modemStats) > 0);

				if (PinChanged != null) {
					PinChanged(this, new SerialPinChangedEventArgs(CtsHolding, DsrHolding, CDHolding));
				}
			} else {
				Logger.Error("BeltetecSerialPort", new Exception("Could not get modem status"));
			}
		}

		public event EventHandler<SerialPinChangedEventArgs> PinChanged;

		public bool CtsHolding { get; private set; }

		public bool DsrHolding { get; private set; }

		public bool CDHolding { get; private set; }

		public void Close()
		{
			rsp_stat rs = s_rscMgr.Close();

			ChangeStatus(SerialPortStatus.Closed, "Port closed");
			IsOpen = false;
		}

		public string PortName { get; set; }

		public int BaudRate { get; set; } = 9600;

		public int DataBits { get; set; } = 8;

		public StopBits StopBits { get; set; } = StopBits.One;

		public Parity Parity { get; set; } = Parity.None;

		public bool IsOpen { get; private set; }

		public int BytesToRead
		{
			get
			{
				uint rxBufferAvail;
				// A failed query is only warned about; the out value is still returned as the byte
				// count.
				var status = s_rscMgr.GetRxBufferAvail(out rxBufferAvail);
				if (status != rsp_stat.RscSuccess)
				{
					Logger.Warn(LogSource, "GetRxBufferAvail not successful: " + status, "");
				}
				return (int)rxBufferAvail;
			}
		}

		public int Read(byte[] buff, int offset, int bytesToRead)
		{
			return s_rscMgr.Read(buff, offset, bytesToRead);
		}

		/// <summary>
		/// The BeltetecSerialPort does not use offset parameter.
		/// The whole data buffer is sent to scale device.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="offset"></param>
		/// <param name="count">NSUInteger buffer length</param>
		public void Send(byte[] data, int offset, int count)
		{
			// Writes the whole array, whatever offset and count are, and only logs a negative
			// result; no exception reaches the caller.
			int status = s_rscMgr.Write(data);

			if (status < 0) {
				Logger.Warn(LogSource, String.Format("rscMgr.Write() returned negative value: {0} while trying to write {1} bytes of data", status.ToString(), data.Length.ToString()));
			}
		}

		private class MyRscMgrDelegate : Beltetec.RscMgrDelegate
		{
			private BeltetecSerialPort m_serialPort;
			private static string LogSource = null;

			public MyRscMgrDelegate(BeltetecSerialPort serialPort)
			{
				m_serialPort = serialPort;
			}

			public override void ReadBytesAvailable(int len)
			{
				// The null fills the stacktrace parameter, so the byte count becomes the {0}
				// argument.
				Logger.Debug(LogSource, "received {0} bytes", null, len.ToString());
				m_serialPort.OnDataReceived();
			}

			public override void PortStatusChanged()
			{
				Logger.Debug(LogSource, "port status changed");
				m_serialPort.UpdatePinStatus();
			}

			public override void CableConnected(string protocol)
			{
				Logger.Debug(LogSource, "cable {0} connect", null, protocol);
				// A connected cable marks the port open even if Open has not run since the last
				// disconnect.
				m_serialPort.ChangeStatus(SerialPortStatus.Opened, "Port opened");
				m_serialPort.IsOpen = true;
			}

			public override void CableDisconnected()
			{
				Logger.Debug(LogSource, "cable disconnect");
				m_serialPort.ChangeStatus(SerialPortStatus.Closed, "Port closed");
				m_serialPort.IsOpen = false;
			}
		}
	}
}
