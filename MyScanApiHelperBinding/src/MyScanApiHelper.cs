using System;
using System.Dynamic;

namespace MyScanApiHelperBinding
{
	/// <summary>
	/// Plain stand-in of the Bluetooth scanner helper: no scanner is attached until one is fed in
	/// by <see cref="DeviceArrived"/>; its removal and the barcodes it reads (the console's `scan TEXT`) are fed the same way,
	/// and each raises its event as the native helper does.
	/// </summary>
	public class MyScanApiHelper
	{
		public MyScanApiHelper()
		{
			Current = this;
		}

		/// <summary>
		/// The console's `scan TEXT` is a barcode the scanner reads while the app has its helper.
		/// </summary>
		static MyScanApiHelper()
		{
			UIKit.DeviceConsole.AddCommand("scan", text => {
				var helper = Current;
				helper?.DecodedData(text);
				return helper != null;
			});
		}
		public void Dispose()
		{
			if (Current == this)
				Current = null;
		}

		/// <summary>The helper the app made last and still has, which a scan fed in reaches.</summary>
		public static MyScanApiHelper Current { get; private set; }

		public event EventHandler<MyScanApiHelperDeviceArrivedEventArgs> OnDeviceArrived;
		/// <summary>
		/// Unlike OnDeviceArrived, this event uses plain EventHandler, so handlers get no device
		/// name.
		/// </summary>
		public event EventHandler OnDeviceRemoved;
		/// <summary>
		/// Handlers receive the scanned text through MyScanApiHelperDecodedDataEventArgs.
		/// </summary>
		public event EventHandler<MyScanApiHelperDecodedDataEventArgs> OnDecodedData;

		bool m_deviceAttached;

		/// <summary>True while a scanner is connected and reading.</summary>
		public bool IsScanning()
		{
			return m_deviceAttached;
		}

		/// <summary>Whether the scanner's beep on a read is on (as configured on the device).</summary>
		public bool BeepEnabled { get; set; } = true;

		public bool IsBeepEnabled()
		{
			return BeepEnabled;
		}

		/// <summary>A scanner connects.</summary>
		public void DeviceArrived(string deviceName)
		{
			m_deviceAttached = true;
			OnDeviceArrived?.Invoke(this, new MyScanApiHelperDeviceArrivedEventArgs { DeviceName = deviceName });
		}

		/// <summary>The scanner goes away.</summary>
		public void DeviceRemoved()
		{
			m_deviceAttached = false;
			OnDeviceRemoved?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The scanner reads a barcode.</summary>
		public void DecodedData(string data)
		{
			OnDecodedData?.Invoke(this, new MyScanApiHelperDecodedDataEventArgs(data));
		}
	}

	public class MyScanApiHelperDecodedDataEventArgs : EventArgs
	{
		public MyScanApiHelperDecodedDataEventArgs (string num)
		{
			Data = num;
		}
		public string Data {
			get; set;
		}
	}

	public class MyScanApiHelperDeviceArrivedEventArgs
	{
		public MyScanApiHelperDeviceArrivedEventArgs ()
		{
		}
		public string DeviceName {
			get; set;
		}
	}



}
