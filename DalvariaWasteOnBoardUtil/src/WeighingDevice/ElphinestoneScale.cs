using CoreGraphics;
using System;
using System.Globalization;
using System.Threading;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	public class ElphinestoneScale : Scale
	{
		private System.Threading.Timer m_noDataTimer;
		private int m_noDataTimeout;
		public bool NoDataTimeoutEnabled = true;

		private static int PayloadSize = 7;
		/// <summary>
		/// Stays -1 until the first data with a channel arrives.
		/// </summary>
		private int m_channel = -1;

		public ElphinestoneScale(DataProvider dataProvider) : base(dataProvider)
		{
			ScaleType = ScaleType.Elphinstone;
		}

		/// <summary>
		/// Each payload is PayloadSize characters: the channel digit, then the weight in six
		/// characters with its sign, e.g. "1+01250". A line of another length or form is passed over.
		/// </summary>
		protected override void OnTextReceived(string text)
		{
			float weight;
			if (text.Length != PayloadSize || !char.IsDigit(text[0])
				|| !float.TryParse(text.Substring(1), NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out weight)) {
				Logger.Debug("Elphinstone", "Not a payload: " + text);
				return;
			}
			OnDataUpdated(weight, text[0] - '0');
		}

		private void DataProvider_StatusChanged(object sender, EventArgs e)
		{
			var scaleDataProvider = sender as IWeightScaleDataProvider;
			if (sender != null && (scaleDataProvider.WeightScaleChannel == Channel ||
				scaleDataProvider.DataReceivingStarted))
			{
				OnStatusChanged();
				DataReceivingStarted = true;
			}
			else
			{
				OnDataUpdated(scaleDataProvider.Weight);
			}
		}

		/// <summary>
		/// A positive value creates the no-data timer once, except under scale emulation. It fires
		/// first after value ms and then every ScaleRelatedTimeInterval ms. Zero or less stops and
		/// disposes it.
		/// </summary>
		public int NoDataTimeout
		{
			set
			{
				m_noDataTimeout = value;
				if (value > 0)
				{
				     if (!IOSSettings.IsScaleEmulationEnabled)
				     {
				          if (m_noDataTimer == null)
				          {
				               m_noDataTimer = new System.Threading.Timer(NoDataTimerCallback);
				               m_noDataTimer.Change(value, Util.CommonUtilSettings.Default.ScaleRelatedTimeInterval);
				          }
				          else
				          {
				               Logger.Warn("Elph set NoDataTimeout", "m_NoDataTimer was not null while setting NoDataTimeout", null);
				          }
				     }
				}
				else {
					if (m_noDataTimer != null) {
						m_noDataTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
						m_noDataTimer.Dispose();
						m_noDataTimer = null;
					}
				}
			}
		}

		private void NoDataTimerCallback(object state)
		{
			if (m_noDataTimer != null && NoDataTimeoutEnabled) {
				// Error is sticky: the timer moves any other state to Sleeping but never leaves
				// Error.
				lock (this) {
					Logger.Debug("Elphinestone NoDataTimerCallback", "m_state:" + m_state);
					if (m_state != ScaleState.Error) {
						State = ScaleState.Sleeping;
						Logger.Debug("Elphinestone NoDataTimerCallback", "m_state:" + m_state);
					}
				}
			}
		}

		private void OnDataUpdated(float weight, int channel)
		{
			// perform it in this order, only if everything is fine it is time to modify state
			base.OnDataUpdated(weight);

			DataReceivingStarted = true;
			m_channel = channel;
			if (m_noDataTimer != null) {
				// received new data, so timer can sleep for a while
				if (m_state != ScaleState.Error) { 
					// Each data packet pushes the timeout out again as a one-shot of
					// m_noDataTimeout ms. Zero disables it.
					m_noDataTimer.Change(m_noDataTimeout == 0 ? Timeout.Infinite : m_noDataTimeout, Timeout.Infinite);
				
					// we are receind data, but not in correct state, correct it
					if (m_state != ScaleState.OK) {
						State = ScaleState.OK;
					}
				} else {
					Logger.Debug("ElphScale Timer in Error State", "Currstate:" + CurrState);
				}
			}
		}

		public int Channel
		{
			get { return m_channel; }
		}

		private static readonly string LogSource = null;
	}
}
