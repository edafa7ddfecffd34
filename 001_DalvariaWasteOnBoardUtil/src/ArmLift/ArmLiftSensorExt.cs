using Dalvaria.WasteOnBoard.Util.Periphery;
using Dalvaria.WasteOnBoard.Util.SerialPort;

namespace Dalvaria.WasteOnBoard.Util.ArmLift
{
	/// <summary>
	/// Arm Lift Sensor, based on switch on modem control signal
	/// </summary>
	public class ArmLiftSensorSwitch : ArmLiftSensor
	{
		private readonly static string LogSource = null;
		/// <summary>
		/// Which modem control line or lines count as a lift; see the pin flags in the sensor
		/// setting.
		/// </summary>
		private ArmLiftSensorSetting.PinsFlag m_pin;
		private int m_faultySignalCount;
		private int m_maxFaultySignalCount;
		/// <summary>
		/// Fixed interval used once the faulty signal count passes its maximum.
		/// </summary>
		private const int m_intervalAfterTooManyFaultySignal = 10;

		public ArmLiftSensorSwitch(DataProvider device, bool isDeviceOwner) : base(device, isDeviceOwner)
		{
		}

		private ISerialPort SerialPort { get; }

		/// <summary>
		/// Gets the input pin.
		/// </summary>
		/// <value>The pin.</value>
		public ArmLiftSensorSetting.PinsFlag Pin { get { return m_pin; } }

		private void Init()
		{
		}

		/// <summary>
		/// Gets the number of the faulty signal.
		/// </summary>
		/// <value>The faulty signal count.</value>
		public int FaultySignalCount { get { return m_faultySignalCount; } }

		public int MaxFaultySignalCount { set { m_maxFaultySignalCount = value; } }

		private void SerialPortPinChanged(object sender, SerialPinChangedEventArgs e)
		{
		}
	}

	/// <summary>
	/// Arm Lift Sensor, the pulse by Grune VS240 platform scale
	/// </summary>
	public class ArmLiftSensorGenv : ArmLiftSensor
	{
		private readonly static string LogSource = null;
		/// <summary>
		/// Previous signal value, kept so a new reading can be compared against it.
		/// </summary>
		private int iLastSignal;

		public ArmLiftSensorGenv(DataProvider device, bool isDeviceOwner) : base(device, isDeviceOwner)
		{
		}

		private void Init ()
		{
		}

		private void Device_DataReceived (object sender, TextReadyEventArgs args)
		{
		}
	}
}
