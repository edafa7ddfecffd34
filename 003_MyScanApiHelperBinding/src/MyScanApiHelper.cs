using System;
using System.Dynamic;

namespace MyScanApiHelperBinding
{
	public class MyScanApiHelper
	{
		public MyScanApiHelper()
		{
		}
		public void Dispose()
		{
		}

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
	}

	public class MyScanApiHelperDecodedDataEventArgs : EventArgs
	{
		public MyScanApiHelperDecodedDataEventArgs (string num)
		{
		}
		public string Data {
			set { }
		}
	}

	public class MyScanApiHelperDeviceArrivedEventArgs
	{
		public MyScanApiHelperDeviceArrivedEventArgs ()
		{
		}
		public string DeviceName {
			set { }
		}
	}



}
