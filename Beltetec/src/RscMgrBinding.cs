using System;

using Foundation;
using ObjCRuntime;

namespace Beltetec {
	/// <summary>
	/// Result of a cable manager call.
	/// </summary>
	public enum rsp_stat {
		RscSuccess = 0,
		RscNotOpen = -1,
		RscNoCable = -2,
		RscBadParam = -3,
	}

	public enum StopBitsType {
		One = 1,
		Two = 2,
	}

	/// <summary>
	/// Plain stand-in of the serial cable manager: with no cable attached it keeps what is set,
	/// takes what is written and hands out the bytes fed in by <see cref="Receive"/> (the console's
	/// `cable TEXT`), telling its delegate as the native manager does.
	/// </summary>
	public class RscMgr {
		private readonly System.Collections.Generic.List<byte> m_rxBuffer = new System.Collections.Generic.List<byte>();
		private readonly System.IO.MemoryStream m_written = new System.IO.MemoryStream();
		private bool m_isOpen;

		public RscMgr() {}

		/// <summary>
		/// The console's `cable TEXT`: the bytes of TEXT arrive from the cable the app opened
		/// (`\r`, `\n` and `\xNN` stand for a carriage return, a line feed and the byte NN).
		/// </summary>
		static RscMgr() {
			UIKit.DeviceConsole.AddCommand("cable", text => {
				if (Current == null)
					UIKit.DeviceConsole.Out.WriteLine("cable: the app has no cable open");
				else
					Current.Receive(Unescape(text));
			});
		}

		private static byte[] Unescape(string text) {
			var bytes = new System.Collections.Generic.List<byte>();
			for (int i = 0; i < text.Length; i++) {
				if (text[i] == '\\' && i + 1 < text.Length && (text[i + 1] == 'r' || text[i + 1] == 'n'))
					bytes.Add((byte) (text[++i] == 'r' ? '\r' : '\n'));
				else if (text[i] == '\\' && i + 3 < text.Length && text[i + 1] == 'x' && byte.TryParse(text.Substring(i + 2, 2), System.Globalization.NumberStyles.HexNumber, null, out var b)) {
					bytes.Add(b);
					i += 3;
				} else
					bytes.Add((byte) text[i]);
			}
			return bytes.ToArray();
		}
		public void Init(RscMgrDelegate theDelegate) { Delegate = theDelegate; Current = this; }

		/// <summary>The manager the app made, which the cable's bytes fed in reach.</summary>
		public static RscMgr Current { get; private set; }
		public RscMgrDelegate Delegate { get; set; }
		public uint Baud { get; private set; } = 9600;
		public StopBitsType StopBits { get; private set; } = StopBitsType.One;
		private uint m_modemStatus;

		/// <summary>The cable's modem lines: a change is told to the delegate.</summary>
		public uint ModemStatus {
			get { return m_modemStatus; }
			set { m_modemStatus = value; Delegate?.PortStatusChanged(); }
		}

		/// <summary>A cable is plugged in: the delegate is told.</summary>
		public void ConnectCable(string protocol) { Delegate?.CableConnected(protocol); }

		/// <summary>The cable is pulled out: the delegate is told.</summary>
		public void DisconnectCable() { Delegate?.CableDisconnected(); }
		public void SetBaud(uint baud) { Baud = baud; }
		public void SetStopBits(StopBitsType type) { StopBits = type; }

		public rsp_stat Open() { m_isOpen = true; return rsp_stat.RscSuccess; }

		public rsp_stat Close() {
			if (!m_isOpen)
				return rsp_stat.RscNotOpen;
			m_isOpen = false;
			return rsp_stat.RscSuccess;
		}

		public rsp_stat GetModemStatus(out uint modemStatus) {
			modemStatus = ModemStatus;
			return m_isOpen ? rsp_stat.RscSuccess : rsp_stat.RscNotOpen;
		}

		public rsp_stat GetRxBufferAvail(out uint rxBufferAvail) {
			lock (m_rxBuffer)
				rxBufferAvail = (uint) m_rxBuffer.Count;
			return m_isOpen ? rsp_stat.RscSuccess : rsp_stat.RscNotOpen;
		}

		/// <summary>Writes the whole buffer; returns the count written, or a negative status when not open.</summary>
		public int Write(byte[] data) {
			if (!m_isOpen)
				return (int) rsp_stat.RscNotOpen;
			lock (m_written)
				m_written.Write(data, 0, data.Length);
			return data.Length;
		}

		public int Read(byte[] buffer, int offset, int count) {
			lock (m_rxBuffer) {
				int n = Math.Min(count, m_rxBuffer.Count);
				m_rxBuffer.CopyTo(0, buffer, offset, n);
				m_rxBuffer.RemoveRange(0, n);
				return n;
			}
		}

		/// <summary>What has been written to the cable so far.</summary>
		public byte[] Written { get { lock (m_written) return m_written.ToArray(); } }

		/// <summary>Bytes arriving from the cable: buffered, then the delegate is told.</summary>
		public void Receive(byte[] data) {
			lock (m_rxBuffer)
				m_rxBuffer.AddRange(data);
			Delegate?.ReadBytesAvailable(data.Length);
		}
	}

	/// <summary>
	/// Subclasses must override all four notices; RscMgr calls ReadBytesAvailable as bytes arrive.
	/// </summary>
	public abstract class RscMgrDelegate {
		public abstract void ReadBytesAvailable (int len);
		public abstract void PortStatusChanged ();
		public abstract void CableConnected (string protocol);
		public abstract void CableDisconnected ();
	}

}
