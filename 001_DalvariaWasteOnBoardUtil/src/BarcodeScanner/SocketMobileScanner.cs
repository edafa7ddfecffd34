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
		}

		private static SocketMobileScanner s_instance;

		/// <summary>
		/// The one scanner the screens share: there is a single Bluetooth scanner per device.
		/// </summary>
		public static SocketMobileScanner GetInstance()
		{
			return s_instance ?? (s_instance = new SocketMobileScanner());
		}

		public void Dispose()
		{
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

		public void Scan()
		{
		}

		public void SimulateScan()
		{
		}

		private void InitSocketBluetoothScanner()
		{
		}
		
		private void OnScannerDeviceArrived(object sender, MyScanApiHelperDeviceArrivedEventArgs args)
		{
		}

		private void OnScannerDeviceRemoved(object sender, EventArgs args)
		{
		}

		private void OnScannerDecodedData(object sender, MyScanApiHelperDecodedDataEventArgs args)
		{
		}

		private void AppendLog(string log)
		{
		}
	}
}
