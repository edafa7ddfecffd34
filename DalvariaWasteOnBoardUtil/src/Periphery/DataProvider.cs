using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	/// <summary>
	/// Represents an data provider for a piece of peripheral device.
	/// </summary>
	/// <remarks>
	/// A digital weighting scale can use this class to provides the weighting data.
	/// </remarks>
	public abstract class DataProvider : IPeripheryDevice
	{
		#region Public methods
		
		/// <summary>
		/// Connect to the I/O port of the device.
		/// </summary>
		public abstract void Connect();
		
		/// <summary>
		/// Disconnect from the I/O port of the device.
		/// </summary>
		public abstract void Disconnect();

		/// <summary>
		/// Determines whether the connection is still alive.
		/// </summary>
		/// <returns><c>true</c> if this instance is still connected; otherwise, <c>false</c>.</returns>
		public abstract bool IsStillConnected();
		#endregion

		private string m_name;
		/// <summary>
		/// Protected so derived providers can split incoming text on the same separator.
		/// </summary>
		protected char[] m_lineSeparator;

		private string m_textBuffer;
		private int m_bufferSize;
		private bool m_traceEnabled;
		private string m_traceFile;
		private string m_traceFileIn;
		private FileStream m_traceFileStreamIn;
		private string m_traceFileOut;
		private FileStream m_traceFileStreamOut;
		
		private PeripheryDeviceStatus m_status;
		
		private bool m_autoReconnect;
		private int m_autoReconnectInterval;
		private int m_autoReconnectFailedCount;
		private int m_autoReconnectMaxAttempt;

		private Timer m_heartbeatTimer;
		private readonly int m_heartBeatInterval;
		private bool m_heartBeatCheckEnabled;

		private Timer m_autoConnTimer;
		
		private bool m_verboseLog;
		private bool m_isBinaryFormat;
		
		private List<byte> m_binBuffer;
		private static string LogSource = null;

		/// <summary>
		/// A new provider is disconnected; its heartbeat, when enabled, checks the connection at the
		/// scale interval of the settings.
		/// </summary>
		protected DataProvider()
		{
			m_status = PeripheryDeviceStatus.Disconnected;
			m_heartBeatInterval = CommonUtilSettings.Default.ScaleRelatedTimeInterval;
			m_binBuffer = new List<byte>();
		}

		public string Name { set { m_name = value; } }
		/// <summary>
		/// Throws if given null, because the text is converted to characters straight away.
		/// </summary>
		public string LineSeparator { set { m_lineSeparator = value.ToCharArray(); } }
		public int BufferSize { set { m_bufferSize = value; } }
		public bool TraceEnabled { set { m_traceEnabled = value; } }
		public string TraceFile { set { m_traceFile = value; } }
		
		public string TraceFileIncoming { get { return m_traceFileIn; } }
		public string TraceFileOutgoing { get { return m_traceFileOut; } }

		public void ResetTraceFiles()
		{
			// Recreates the trace files without appending, so earlier trace contents are
			// discarded.
			CreatTraceFiles(append: false);
		}
		
		/// <summary>
		/// The trace file name gets ".in" for what the device sent and ".out" for what was sent to it.
		/// </summary>
		private void CreatTraceFiles(bool append)
		{
			if (string.IsNullOrEmpty(m_traceFile))
				return;
			m_traceFileIn = m_traceFile + ".in";
			m_traceFileOut = m_traceFile + ".out";
			CreateFileStream(ref m_traceFileStreamIn, m_traceFileIn, append);
			CreateFileStream(ref m_traceFileStreamOut, m_traceFileOut, append);
		}
		
		private void CreateFileStream(ref FileStream stream, string filename, bool append)
		{
			stream?.Dispose();
			stream = new FileStream(filename, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read);
		}

		/// <summary>
		/// One formatter shared by every provider instance.
		/// </summary>
		private static HexTextFormatter _hexText = new HexTextFormatter();
		private void SaveToTraceFile(byte[] data, bool outgoing)
		{
			if (!m_traceEnabled)
				return;
			lock (_hexText) {
				if (m_traceFileStreamIn == null)
					CreatTraceFiles(append: true);
				FileStream stream = outgoing ? m_traceFileStreamOut : m_traceFileStreamIn;
				if (stream == null)
					return;
				stream.Write(data, 0, data.Length);
				stream.Flush();
			}
		}

		public PeripheryDeviceStatus Status { get { return m_status; } internal set { m_status = value; } }

		public bool AutoReconnect { set { m_autoReconnect = value; } }
		public int AutoReconnectInterval { set { m_autoReconnectInterval = value; } }
		public int AutoReconnectMaxAttempt { set { m_autoReconnectMaxAttempt = value; } }
		
		/// <summary>
		/// The heartbeat is only started or stopped when the value actually changes, so setting the
		/// same value twice has no effect.
		/// </summary>
		public bool HeartBeatCheckEnabled { set { if (m_heartBeatCheckEnabled != value) TriggerHeartbeatCheck(value); m_heartBeatCheckEnabled = value; } }

		/// <summary>
		/// A connection that is found lost is reported as disconnected and reconnected.
		/// </summary>
		private void HeartbeatTimerCallback(object state)
		{
			if (m_status == PeripheryDeviceStatus.Connected && !IsStillConnected()) {
				ChangeStatus(PeripheryDeviceStatus.Disconnected, "Connection lost");
				ReconnectAfterInterval();
			}
		}

		protected void TriggerHeartbeatCheck(bool startChecking)
		{
			if (startChecking) {
				if (m_heartbeatTimer == null)
					m_heartbeatTimer = new Timer(HeartbeatTimerCallback, null, m_heartBeatInterval, m_heartBeatInterval);
			} else if (m_heartbeatTimer != null) {
				m_heartbeatTimer.Dispose();
				m_heartbeatTimer = null;
			}
		}
		
		/// <summary>
		/// Connects again after the auto-reconnect interval, when auto-reconnect is on.
		/// </summary>
		protected void ReconnectAfterInterval()
		{
			ReconnectAfterInterval(m_autoReconnectInterval);
		}

		internal void ReconnectAfterInterval(int intervalInSec)
		{
			// Defaults to a normal, not forced, reconnect.
			ReconnectAfterInterval(intervalInSec, forceReconn: false);
		}

		/// <summary>
		/// A forced reconnect happens even with auto-reconnect off or its attempts used up, and
		/// drops a connection that still stands; otherwise the attempts stop at the maximum (0: no
		/// maximum).
		/// </summary>
		internal void ReconnectAfterInterval(int intervalInSec, bool forceReconn)
		{
			if (!forceReconn && !m_autoReconnect)
				return;
			if (!forceReconn && m_autoReconnectMaxAttempt > 0 && m_autoReconnectFailedCount >= m_autoReconnectMaxAttempt) {
				Logger.Connection(LogSource, "{0}: no reconnect after {1} attempts", m_name, m_autoReconnectFailedCount);
				return;
			}
			lock (this) {
				m_autoConnTimer?.Dispose();
				m_autoConnTimer = new Timer(AutoConnTimerCallback, forceReconn, Math.Max(0, intervalInSec) * 1000, Timeout.Infinite);
			}
		}
		
		private void AutoConnTimerCallback(object state)
		{
			bool forceReconn = (bool)state;
			if (!forceReconn && IsStillConnected())
				return;
			m_autoReconnectFailedCount++;
			Logger.Connection(LogSource, "{0}: reconnecting, attempt {1}", m_name, m_autoReconnectFailedCount);
			if (forceReconn)
				Disconnect();
			Connect();
		}

		/// <summary>
		/// Drops a reconnect that is waiting; a provider that is disconnected on purpose calls it.
		/// </summary>
		protected void CancelReconnect()
		{
			lock (this) {
				m_autoConnTimer?.Dispose();
				m_autoConnTimer = null;
			}
		}

		/// <summary>
		/// Moves to the given status and tells StatusChanged; reaching Connected starts the count of
		/// reconnect attempts afresh.
		/// </summary>
		protected void ChangeStatus(PeripheryDeviceStatus status, string message)
		{
			PeripheryDeviceStatus from = m_status;
			if (from == status)
				return;
			m_status = status;
			if (status == PeripheryDeviceStatus.Connected)
				m_autoReconnectFailedCount = 0;
			Logger.Connection(LogSource, "{0}: {1} -> {2} {3}", m_name, from, status, message);
			StatusChanged?.Invoke(this, new StatusChangedEventArgs(from, status, message));
		}
		
		#region events
		/// <summary>
		/// Occurs when the status of the provider changed.
		/// </summary>
		public event EventHandler StatusChanged;
		
		public event EventHandler<TextReadyEventArgs> TextReceived;
		
		public event EventHandler<BinaryDataReadyEventArgs> BinaryDataReceived;
		
		/// <summary>
		/// Raw bytes are reported separately from parsed text and binary frames.
		/// </summary>
		public event EventHandler<BinaryDataReadyEventArgs> RawDataReceived;

		/// <summary>
		/// Occurs when an error occured.
		/// </summary>
		public event EventHandler<ErrorOccuredEventArgs> ErrorOccured;
		#endregion
		
		/// <summary>
		/// Logs the error, moves to the error status and tells ErrorOccured.
		/// </summary>
		public virtual void RaiseError(string message, Exception ex)
		{
			Logger.Connection(LogSource, "{0}: {1} {2}", m_name, message, ex?.Message);
			ChangeStatus(PeripheryDeviceStatus.ErrorOccured, message);
			OnErrorOccured(message, ex);
		}

		public bool VerboseLog { set { m_verboseLog = value; } }

		/// <summary>
		/// Chooses whether incoming bytes go to the binary or the text path.
		/// </summary>
		internal bool IsBinaryFormat { set { m_isBinaryFormat = value; } }

		protected void AppendData(byte[] buff, int actualRead)
		{
			byte[] actual = new byte[actualRead];
			Array.Copy(buff, actual, actualRead);
			SaveToTraceFile(actual, outgoing: false);
			RawDataReceived?.Invoke(this, new BinaryDataReadyEventArgs(actual));
			if (m_isBinaryFormat)
				AppendBinaryData(actual);
			else
				AppendTextData(buff, actualRead);
		}
		
		/// <summary>
		/// Buffers the bytes and hands on the buffer while its readers take whole frames from its
		/// front; past the buffer size (0: no limit) the oldest bytes are dropped.
		/// </summary>
		private void AppendBinaryData(byte[] actual)
		{
			lock (m_binBuffer) {
				m_binBuffer.AddRange(actual);
				int lengthParsed;
				do {
					OnBinaryDataReady(m_binBuffer.ToArray(), out lengthParsed);
					m_binBuffer.RemoveRange(0, Math.Min(Math.Max(lengthParsed, 0), m_binBuffer.Count));
				} while (lengthParsed > 0 && m_binBuffer.Count > 0);
				if (m_bufferSize > 0 && m_binBuffer.Count > m_bufferSize)
					m_binBuffer.RemoveRange(0, m_binBuffer.Count - m_bufferSize);
			}
		}

		/// <summary>
		/// Reports how many bytes were consumed; zero means no complete frame was taken from the
		/// buffer.
		/// </summary>
		private void OnBinaryDataReady(byte[] data, out int lengthParsed)
		{
			var args = new BinaryDataReadyEventArgs(data);
			BinaryDataReceived?.Invoke(this, args);
			lengthParsed = args.LengthParsed;
		}
		
		/// <summary>
		/// Buffers the text and hands on each complete line (ended by the line separator).
		/// </summary>
		private void AppendTextData(byte[] buff, int actualRead)
		{
			m_textBuffer += System.Text.Encoding.ASCII.GetString(buff, 0, actualRead);
			char[] separator = m_lineSeparator ?? new[] { '\r', '\n' };
			int end;
			while ((end = m_textBuffer.IndexOfAny(separator)) >= 0) {
				string line = m_textBuffer.Substring(0, end);
				m_textBuffer = m_textBuffer.Substring(end + 1);
				if (line.Length > 0)
					OnDataReceived(line);
			}
			// Text with no line end past the buffer size is dropped.
			if (m_bufferSize > 0 && m_textBuffer.Length > m_bufferSize)
				m_textBuffer = string.Empty;
		}
		
		protected virtual void OnDataReceived(string data)
		{
			TextReceived?.Invoke(this, new TextReadyEventArgs(data));
		}

		protected virtual void OnDataReceived(string data, byte[] rawData)
		{
		}
		
		protected void OnErrorOccured(string msg, Exception e)
		{
			ErrorOccured?.Invoke(this, new ErrorOccuredEventArgs(msg, e));
		}
		
		/// <summary>
		/// Traces what is sent; the providers write it to their device.
		/// </summary>
		public virtual void Send(byte[] data)
		{
			SaveToTraceFile(data, outgoing: true);
		}
		
		/// <summary>
		/// Stops the heartbeat and any reconnect, and closes the trace files.
		/// </summary>
		public virtual void Dispose()
		{
			TriggerHeartbeatCheck(false);
			CancelReconnect();
			lock (_hexText) {
				m_traceFileStreamIn?.Dispose();
				m_traceFileStreamOut?.Dispose();
				m_traceFileStreamIn = m_traceFileStreamOut = null;
			}
		}
	}
}
