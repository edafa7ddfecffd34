/*
 * Serialisable settings for a serial link: connection type, port name, baud rate, and the host
 * name and port of a WiFi adapter. Each property only reads and writes its own field.
 */
using System;
using MonoTouch.Dialog;

namespace Dalvaria.WasteOnBoard.Util.SerialPort
{
	/// <summary>
	/// Serializable lets binary serialisation store the private m_ fields directly, so renaming
	/// them changes the stored form.
	/// </summary>
	[Serializable]
	public class SerialConnectionSetting
	{
		private SerialConnectionTypes m_connType;
		private string m_portName;
		private int m_baudRate;
		private string m_hostName;
		private int m_port;

		public SerialConnectionSetting()
		{
		}

		public SerialConnectionTypes ConnectionType { get { return m_connType; } set { m_connType = value; } }
		/// <summary>
		/// MonoTouch.Dialog builds an editable entry from each property marked this way.
		/// </summary>
		[Entry]
		public string PortName { get { return m_portName; } set { m_portName = value; } }
		public int BaudRate { get { return m_baudRate; } set { m_baudRate = value; } }

		[Entry]
		public string WiFiAdapterHostName { get { return m_hostName; } set { m_hostName = value; } }

		[Entry]
		public int WiFiAdapterHostPort { get { return m_port; } set { m_port = value; } }
	}
}
