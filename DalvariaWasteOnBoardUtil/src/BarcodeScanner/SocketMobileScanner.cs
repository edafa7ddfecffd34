/*
 * Wraps the Bluetooth scan helper. The constructor subscribes to the helper's arrival, removal and
 * decoded-data events, and the handlers turn them into this scanner's Connected and DeviceName
 * state and its DeviceConnected, DeviceDisconnected and ScanSucceed events. GetInstance builds one
 * shared scanner on its first call and returns it after that. Dispose unhooks the handlers,
 * disposes the helper and clears the shared instance when it is this one, so the next GetInstance
 * builds a fresh scanner.
 */
using System;

using MonoTouch;
using MyScanApiHelperBinding;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
	public class SocketMobileScanner : IExternalScanner
	{
		private readonly static string LogSource = null;
		private MyScanApiHelperBinding.MyScanApiHelper m_scanHelper;
		private string m_DeviceName;
		private bool m_Connected;

		public SocketMobileScanner()
		{
			InitSocketBluetoothScanner();
		}

		private static SocketMobileScanner s_instance;

		/// <summary>
		/// The one scanner the screens share: there is a single Bluetooth scanner per device.
		/// </summary>
		public static SocketMobileScanner GetInstance()
		{
			// The first call builds the scanner and stores it; later calls return that same object
			// until Dispose clears it.
			return s_instance ?? (s_instance = new SocketMobileScanner());
		}

		public void Dispose()
		{
			// A null helper means the scanner was already disposed, so a second Dispose does
			// nothing.
			if (m_scanHelper == null)
				return;
			m_scanHelper.OnDeviceArrived -= OnScannerDeviceArrived;
			m_scanHelper.OnDeviceRemoved -= OnScannerDeviceRemoved;
			m_scanHelper.OnDecodedData -= OnScannerDecodedData;
			m_scanHelper.Dispose();
			m_scanHelper = null;
			if (s_instance == this)
				s_instance = null;
		}

		public string DeviceName { get { return m_DeviceName; } private set { m_DeviceName = value; } }
		public bool Connected { get { return m_Connected; } private set { m_Connected = value; } }

		public event EventHandler DeviceConnected;
		public event EventHandler DeviceDisconnected;
		/// <summary>
		/// Decoded barcodes arrive through this event; connect and disconnect are reported
		/// separately.
		/// </summary>
		public event EventHandler<ScanEventArgs> ScanSucceed;
		public event EventHandler ScanCancelled;
		public event EventHandler<ScannerErrorEventArgs> ErrorOccured;

		/// <summary>
		/// Always true for this scanner.
		/// </summary>
		public bool HasPhysicalScanButton { get { return true; } }

		/// <summary>
		/// The scanner reads when its own button is pressed; without a scanner this is an error.
		/// </summary>
		public void Scan()
		{
			// Scanning happens only through the physical button, so a connected scanner just logs
			// a hint, while a missing one raises ErrorOccured.
			if (Connected)
				AppendLog("Press the scanner's button to scan");
			else
				ErrorOccured?.Invoke(this, new ScannerErrorEventArgs("No scanner connected"));
		}

		public void SimulateScan()
		{
		}

		private void InitSocketBluetoothScanner()
		{
			m_scanHelper = new MyScanApiHelper();
			m_scanHelper.OnDeviceArrived += OnScannerDeviceArrived;
			m_scanHelper.OnDeviceRemoved += OnScannerDeviceRemoved;
			m_scanHelper.OnDecodedData += OnScannerDecodedData;
		}
		
		private void OnScannerDeviceArrived(object sender, MyScanApiHelperDeviceArrivedEventArgs args)
		{
			// DeviceName is kept after removal, so the disconnect log still names the scanner that
			// left.
			DeviceName = args.DeviceName;
			Connected = true;
			AppendLog("Connected " + DeviceName);
			DeviceConnected?.Invoke(this, EventArgs.Empty);
		}

		private void OnScannerDeviceRemoved(object sender, EventArgs args)
		{
			Connected = false;
			AppendLog("Disconnected " + DeviceName);
			DeviceDisconnected?.Invoke(this, EventArgs.Empty);
		}

		private void OnScannerDecodedData(object sender, MyScanApiHelperDecodedDataEventArgs args)
		{
			AppendLog("Scanned " + args.Data);
			ScanSucceed?.Invoke(this, new ScanEventArgs(args.Data));
		}

		private void AppendLog(string log)
		{
			Logger.Debug("SocketMobileScanner", log);
		}
	}
}
