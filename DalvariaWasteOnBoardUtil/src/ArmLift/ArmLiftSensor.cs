using System;
using System.Threading;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.ArmLift
{
	/// <summary>
	/// Arm Lift Sensor
	/// </summary>
	public abstract class ArmLiftSensor : IArmLiftSensor
	{
		private readonly static string LogSource = null;
		/// <summary>
		/// When true the sensor disposes the device together with itself.
		/// </summary>
		private bool m_isDeviceOwner;
		private DataProvider m_device;
		private string m_wasteType;
		/// <summary>
		/// Volatile because lifts can be counted on a background thread while the count is read
		/// elsewhere.
		/// </summary>
		private volatile int m_liftCount;
		private string m_sensorType;
		private bool m_isDisposed;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="device">Device.</param>
		/// <param name="isDeviceOwner">Whether or not the <c>ArmLiftSensor</c> owns the device.
		///  If true, the device will be disposed when the ars is disposed.</param>
		public ArmLiftSensor(DataProvider device, bool isDeviceOwner)
		{
			m_device = device;
			m_isDeviceOwner = isDeviceOwner;
			WireUpEvents();
		}

		/// <summary>
		/// The device's errors are logged as the sensor's.
		/// </summary>
		private void WireUpEvents()
		{
			m_device.ErrorOccured += (sender, e) => Logger.Warn(LogSource, SensorType + " sensor: " + e.Message);
		}

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <value>The device.</value>
		public DataProvider Device { get { return m_device; } }

		public event EventHandler Lift;
		
		/// <summary>
		/// Counts the lift and tells Lift.
		/// </summary>
		protected void OnLift()
		{
			m_liftCount++;
			Lift?.Invoke(this, EventArgs.Empty);
		}

		public string WasteType { get { return m_wasteType; } set { m_wasteType = value; } }
		public int LiftCount { get { return m_liftCount; } protected set { m_liftCount = value; } }
		
		public void ResetLiftCount()
		{
			m_liftCount = 0;
		}

		public string SensorType { get { return m_sensorType; } protected set { m_sensorType = value; } }

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool explicitly)
		{
			if (m_isDisposed)
				return;
			m_isDisposed = true;
			if (m_isDeviceOwner)
				m_device.Dispose();
		}

		public bool IsDisposed { get { return m_isDisposed; } }

		/// <summary>
		/// Run on background thread to simulate an arm lift event.
		/// </summary>
		public void SimulateArmLiftEventFromAnotherThread()
		{
			ThreadPool.QueueUserWorkItem(SimulateArmLiftTimerCallback);
		}

		/// <summary>
		/// Overload that delays the simulated lift by the given milliseconds through a timer
		/// callback.
		/// </summary>
		public void SimulateArmLiftEventFromAnotherThread(int afterMilliSec)
		{
			Task.Delay(afterMilliSec).ContinueWith(task => SimulateArmLiftTimerCallback(null));
		}

		private void SimulateArmLiftTimerCallback(object state)
		{
			OnLift();
		}
	}
}
