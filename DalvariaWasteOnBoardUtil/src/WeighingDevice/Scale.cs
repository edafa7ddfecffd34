using System;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	/// <summary>
	/// Data provider and ordinance for weighting scale
	/// </summary>
	public abstract class Scale : IDisposable
	{
		private static string LogSource = null;

		private ScaleType m_sensorType;
		private readonly DataProvider m_dataProvider;
		private bool m_PauseUpdate = false;
		private WeightData m_weight;
		private UnitOfMessure m_targetUnit;
		
		/// <summary>
		/// Subscribes to the binary and text events and the status of the provider; the provider must be
		/// non-null or this throws before any field is usable.
		/// </summary>
		public Scale(DataProvider dataProvider)
		{
			m_dataProvider = dataProvider;
			dataProvider.BinaryDataReceived += HandleBinaryDataReceived;
			dataProvider.TextReceived += new EventHandler<TextReadyEventArgs>(m_dataProvider_DataReceived);
			dataProvider.StatusChanged += DataProvider_StatusChanged;
		}

		/// <summary>
		/// The scale is OK while its provider is connected and in error once it is disconnected or
		/// failed; in between its state is unknown.
		/// </summary>
		private void DataProvider_StatusChanged(object sender, EventArgs e)
		{
			switch (DataProvider.Status) {
			case PeripheryDeviceStatus.Connected:
				State = ScaleState.OK;
				break;
			case PeripheryDeviceStatus.Disconnected:
			case PeripheryDeviceStatus.ErrorOccured:
				State = ScaleState.Error;
				break;
			default:
				State = ScaleState.Unknown;
				break;
			}
		}

		/// <summary>
		/// While updates are paused the bytes are taken and dropped.
		/// </summary>
		private void HandleBinaryDataReceived (object sender, BinaryDataReadyEventArgs e)
		{
			if (m_PauseUpdate)
				e.LengthParsed = e.Data.Length;
			else
				OnBinaryDataReceived(e);
		}

		/// <summary>
		/// Bytes from the device; a scale that talks in frames takes whole ones from the front and
		/// says how many bytes it took (LengthParsed).
		/// </summary>
		protected virtual void OnBinaryDataReceived(BinaryDataReadyEventArgs e)
		{
			DataReceivingStarted = true;
		}

		/// <summary>
		/// Derived scales set their type through the protected setter; callers can only read it.
		/// </summary>
		public ScaleType ScaleType { get { return m_sensorType; } protected set { m_sensorType = value; } }

		/// <summary>
		/// Return associated data provider.
		/// </summary>
		/// <value>The data provider.</value>
		public DataProvider DataProvider { get { return m_dataProvider;} }

		private void m_dataProvider_DataReceived(object sender, TextReadyEventArgs e)
		{
			if (!m_PauseUpdate)
				OnTextReceived(e.Text);
		}

		/// <summary>
		/// A line of text from the device; a scale that talks in text reads its weights from it.
		/// </summary>
		protected virtual void OnTextReceived(string text)
		{
			DataReceivingStarted = true;
		}

		protected ScaleState m_state;

		/// <summary>
		/// Setting a new state raises StatusChanged.
		/// </summary>
		protected ScaleState State
		{
			set {
				if (m_state != value) {
					m_state = value;
					OnStatusChanged();
				}
			}
		}

		public ScaleState CurrState
		{
			get { return m_state; }
		}

		/// <summary>
		/// Set once the first data arrived from the device.
		/// </summary>
		public bool DataReceivingStarted { get; protected set; }

		public event EventHandler StatusChanged;

		protected void OnStatusChanged()
		{
			StatusChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A new reading in the scale's target unit.
		/// </summary>
		protected void OnDataUpdated(float weight)
		{
			Weight = new WeightData(weight, m_targetUnit);
			OnWeightUpdated(new WeightUpdatedEventArgs(Weight));
		}

		/// <summary>
		/// Stop or resume the weight updates
		/// </summary>
		/// <value><c>true</c> if pause update; otherwise, <c>false</c>.</value>
		public bool PauseUpdate { set { m_PauseUpdate = value; } }

		private void EnsureNotDisposed()
		{
			// The provider field is readonly and set once in the constructor, so this check only
			// fails if construction passed null.
			if (m_dataProvider == null)
				throw new ObjectDisposedException("Scale");
		}

		/// <summary>
		/// Gets the latest weight.
		/// </summary>
		/// <value>The weight.</value>
		public WeightData Weight
		{
			get
			{
				return m_weight;
			}
			// Only derived scales record a new reading; callers read the latest value through the
			// getter.
			protected set
			{
				m_weight = value;
			}
		}

		protected virtual void OnWeightAdded(WeightUpdatedEventArgs args)
		{
			WeightAdded?.Invoke(this, args);
		}

		public event EventHandler<WeightUpdatedEventArgs> WeightAdded;

		protected virtual void OnWeightSubtraced(WeightUpdatedEventArgs args)
		{
			WeightSubtracted?.Invoke(this, args);
		}

		public event EventHandler<WeightUpdatedEventArgs> WeightSubtracted;

		protected virtual void OnWeightUpdated(WeightUpdatedEventArgs args)
		{
			WeightUpdated?.Invoke(this, args);
		}
		
		public event EventHandler<WeightUpdatedEventArgs> WeightUpdated;

		/// <summary>
		/// Write-only; the chosen unit is kept for the scale and cannot be read back through this
		/// property.
		/// </summary>
		public UnitOfMessure TargetUnit
		{
			set
			{
				m_targetUnit = value;
			}
		}

		/// <summary>
		/// Lets go of the data provider, which belongs to the scale.
		/// </summary>
		public void Dispose()
		{
			EnsureNotDisposed();
			m_dataProvider.BinaryDataReceived -= HandleBinaryDataReceived;
			m_dataProvider.TextReceived -= m_dataProvider_DataReceived;
			m_dataProvider.StatusChanged -= DataProvider_StatusChanged;
			m_dataProvider.Dispose();
		}
	}
}
