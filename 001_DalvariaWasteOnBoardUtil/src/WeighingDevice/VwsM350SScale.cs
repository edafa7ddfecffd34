using System;
using System.Globalization;
using System.Threading;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	/// <summary>
	/// Demonstrates weight scale support to WasteOnBoard.
	/// </summary>
	public class VwsM350SScale : Scale
	{
		private static string LogSource = null;

		private Timer m_noDataTimer;
		private int m_noDataTimeout;
		/// <summary>
		/// The no-data timer is only used when this is true; off by default.
		/// </summary>
		public bool NoDataTimeoutEnabled = false;

		/// <summary>
		/// Incoming text is split on carriage return only.
		/// </summary>
		private static readonly char[] s_separator = new char[] { '\r' };
		/// <summary>
		/// A fixed en-US culture keeps number parsing independent of the device locale.
		/// </summary>
		private CultureInfo _enUSCulture = new CultureInfo("en-US");

		public VwsM350SScale(DataProvider dataProvider) : base(dataProvider)
		{
		}

		private void DataProvider_StatusChanged(object sender, EventArgs e)
		{
		}

		public int NoDataTimeout { set { m_noDataTimeout = value; } }

		private void NoDataTimerCallback(object state)
		{
		}
	}
}
