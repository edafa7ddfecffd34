/*
 * Holds the serializable settings of one arm lift sensor: its waste type, whether it is enabled,
 * its serial connection, the modem control pins it watches and its sensor type.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.ArmLift
{
	[Serializable]
	public class ArmLiftSensorSetting
	{
		[Flags]
		public enum PinsFlag
		{
			None = 0, // 0000 0000 0
			Pin1Dcd = 1, // 0000 0001 1
			Pin6Dsr = 2, // 0000 0010 2
			Pin8Cts = 4, // 0000 0100 4
			Any = Pin1Dcd | Pin6Dsr | Pin8Cts, // 0000 0111 7
		}
		
		public int index;
		private string m_wasteType;
		private bool m_enabled;
		private SerialPort.SerialConnectionSetting m_serialConn;
		private PinsFlag m_pin;
		private ArmLiftSensorType m_sensorType;

		public ArmLiftSensorSetting()
		{
		}

		public string WasteType { get { return m_wasteType; } set { m_wasteType = value; } }
		public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }
		public SerialPort.SerialConnectionSetting SerialConnection { get { return m_serialConn; } set { m_serialConn = value; } }
		public PinsFlag Pin { get { return m_pin; } set { m_pin = value; } }
		public ArmLiftSensorType SensorType { get { return m_sensorType; } set { m_sensorType = value; } }
	}
}
