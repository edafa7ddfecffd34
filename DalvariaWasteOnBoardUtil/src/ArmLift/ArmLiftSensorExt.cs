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

		/// <summary>
		/// The switch is read from the modem control lines of the serial cable the device talks over.
		/// </summary>
		public ArmLiftSensorSwitch(DataProvider device, bool isDeviceOwner) : base(device, isDeviceOwner)
		{
			SerialPort = (device as SerialPortDataProvider)?.SerialPort;
			Init();
		}

		private ISerialPort SerialPort { get; }

		/// <summary>
		/// Gets or sets the input pin.
		/// </summary>
		/// <value>The pin.</value>
		public ArmLiftSensorSetting.PinsFlag Pin { get { return m_pin; } set { m_pin = value; } }

		private void Init()
		{
			SensorType = ArmLiftSensorType.Switch.ToString();
			if (SerialPort != null)
				SerialPort.PinChanged += SerialPortPinChanged;
			else
				Logger.Warn(LogSource, "The switch sensor needs a serial cable");
		}

		/// <summary>
		/// Gets the number of the faulty signal.
		/// </summary>
		/// <value>The faulty signal count.</value>
		public int FaultySignalCount { get { return m_faultySignalCount; } }

		public int MaxFaultySignalCount { set { m_maxFaultySignalCount = value; } }

		/// <summary>
		/// One of the sensor's lines holding is a lift; any other change is a faulty signal. Past
		/// the maximum of faulty signals in a row (0: no maximum) the cable is connected again
		/// after a fixed interval.
		/// </summary>
		private void SerialPortPinChanged(object sender, SerialPinChangedEventArgs e)
		{
			bool lifted = ((m_pin & ArmLiftSensorSetting.PinsFlag.Pin1Dcd) != 0 && e.CDHolding)
				|| ((m_pin & ArmLiftSensorSetting.PinsFlag.Pin6Dsr) != 0 && e.DsrHolding)
				|| ((m_pin & ArmLiftSensorSetting.PinsFlag.Pin8Cts) != 0 && e.CtsHolding);
			if (lifted) {
				m_faultySignalCount = 0;
				OnLift();
				return;
			}
			m_faultySignalCount++;
			if (m_maxFaultySignalCount > 0 && m_faultySignalCount > m_maxFaultySignalCount) {
				Logger.Warn(LogSource, m_faultySignalCount + " faulty signals from the switch sensor");
				m_faultySignalCount = 0;
				Device.ReconnectAfterInterval(m_intervalAfterTooManyFaultySignal, forceReconn: true);
			}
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
			Init();
		}

		private void Init ()
		{
			SensorType = ArmLiftSensorType.GenV.ToString();
			Device.TextReceived += Device_DataReceived;
		}

		/// <summary>
		/// Each line is the scale's signal as a whole number: a change to a value other than 0 is
		/// a lift. A line that is not a number is passed over.
		/// </summary>
		private void Device_DataReceived (object sender, TextReadyEventArgs args)
		{
			int signal;
			if (!int.TryParse(args.Text.Trim(), out signal)) {
				Logger.Debug(LogSource, "Not a signal: " + args.Text);
				return;
			}
			int last = iLastSignal;
			iLastSignal = signal;
			if (signal != 0 && signal != last)
				OnLift();
		}
	}
}
