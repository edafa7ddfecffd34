using System;
using MonoTouch.Dialog;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	[Serializable]
	public class ScaleSetting
	{
		private bool m_enabled;
		private SerialPort.SerialConnectionSetting m_serialConn;

		/// <summary>
		/// MonoTouch.Dialog leaves this field out of the generated settings form.
		/// </summary>
		[Skip]
		private ScaleType m_sensorType;

		public ScaleSetting()
		{
		}

		public bool Enabled { set { m_enabled = value; } }
		public SerialPort.SerialConnectionSetting SerialConnection { set { m_serialConn = value; } }
		public ScaleType ScaleType { set { m_sensorType = value; } }
	}
}
