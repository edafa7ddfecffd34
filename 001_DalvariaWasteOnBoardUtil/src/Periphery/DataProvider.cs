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

		protected DataProvider()
		{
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
		
		private void CreatTraceFiles(bool append)
		{
		}
		
		private void CreateFileStream(ref FileStream stream, string filename, bool append)
		{
		}

		/// <summary>
		/// One formatter shared by every provider instance.
		/// </summary>
		private static HexTextFormatter _hexText = new HexTextFormatter();
		private void SaveToTraceFile(byte[] data, bool outgoing)
		{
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

		private void HeartbeatTimerCallback(object state)
		{
		}

		protected void TriggerHeartbeatCheck(bool startChecking)
		{
		}
		
		protected void ReconnectAfterInterval()
		{
		}

		internal void ReconnectAfterInterval(int intervalInSec)
		{
			// Defaults to a normal, not forced, reconnect.
			ReconnectAfterInterval(intervalInSec, forceReconn: false);
		}

		internal void ReconnectAfterInterval(int intervalInSec, bool forceReconn)
		{
		}
		
		private void AutoConnTimerCallback(object state)
		{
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
		
		public virtual void RaiseError(string message, Exception ex)
		{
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
			RawDataReceived?.Invoke(this, new BinaryDataReadyEventArgs(actual));
			if (m_isBinaryFormat)
				AppendBinaryData(actual);
			else
				AppendTextData(buff, actualRead);
		}
		
		private void AppendBinaryData(byte[] actual)
		{
		}

		/// <summary>
		/// Reports how many bytes were consumed; zero means no complete frame was taken from the
		/// buffer.
		/// </summary>
		private void OnBinaryDataReady(byte[] data, out int lengthParsed)
		{
			lengthParsed = 0;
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
		}
		
		public virtual void Send(byte[] data)
		{
		}
		
		public virtual void Dispose()
		{
		}
	}
}
