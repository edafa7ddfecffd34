using System;
using MonoTouch.Dialog;

namespace Dalvaria.WasteOnBoard.Util.SerialPort
{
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

		public SerialConnectionTypes ConnectionType { set { m_connType = value; } }
		/// <summary>
		/// MonoTouch.Dialog builds an editable entry from each property marked this way.
		/// </summary>
		[Entry]
		public string PortName { set { m_portName = value; } }
		public int BaudRate { set { m_baudRate = value; } }

		[Entry]
		public string WiFiAdapterHostName { set { m_hostName = value; } }

		[Entry]
		public int WiFiAdapterHostPort { set { m_port = value; } }
	}
}
