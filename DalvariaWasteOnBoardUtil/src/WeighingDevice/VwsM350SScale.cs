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
			ScaleType = ScaleType.VwsM350S;
		}

		/// <summary>
		/// Each reading is a number, optionally followed by its unit ("1250.5 kg"); other lines are skipped.
		/// </summary>
		protected override void OnTextReceived(string text)
		{
			base.OnTextReceived(text);
			foreach (string line in text.Split(s_separator, StringSplitOptions.RemoveEmptyEntries)) {
				string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				float weight;
				if (parts.Length == 0 || !float.TryParse(parts[0], NumberStyles.Float, _enUSCulture, out weight)) {
					Logger.Debug(LogSource, "Not a weight: " + line);
					continue;
				}
				UnitOfMessure unit;
				if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out unit))
					unit = UnitOfMessure.Kg;
				Weight = new WeightData(weight, unit);
				State = ScaleState.OK;
				RestartNoDataTimer();
				OnWeightUpdated(new WeightUpdatedEventArgs(Weight));
			}
		}

		public int NoDataTimeout { set { m_noDataTimeout = value; } }

		/// <summary>
		/// With the timeout enabled, a weight starts the wait of NoDataTimeout ms for the next one.
		/// </summary>
		private void RestartNoDataTimer()
		{
			if (!NoDataTimeoutEnabled || m_noDataTimeout <= 0)
				return;
			if (m_noDataTimer == null)
				m_noDataTimer = new Timer(NoDataTimerCallback);
			m_noDataTimer.Change(m_noDataTimeout, Timeout.Infinite);
		}

		/// <summary>
		/// No weight came in time: the scale sleeps, unless it is in error.
		/// </summary>
		private void NoDataTimerCallback(object state)
		{
			if (NoDataTimeoutEnabled && m_state != ScaleState.Error)
				State = ScaleState.Sleeping;
		}
	}
}
