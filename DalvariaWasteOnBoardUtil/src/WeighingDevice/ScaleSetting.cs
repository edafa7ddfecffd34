/*
 * Serializable settings for one scale: whether it is enabled, its serial connection and its scale
 * type, each kept in a private field behind a read-write property.
 */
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

		public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }
		public SerialPort.SerialConnectionSetting SerialConnection { get { return m_serialConn; } set { m_serialConn = value; } }
		public ScaleType ScaleType { get { return m_sensorType; } set { m_sensorType = value; } }
	}
}
