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
		/// Subscribes to both the binary and text events of the provider; the provider must be
		/// non-null or this throws before any field is usable.
		/// </summary>
		public Scale(DataProvider dataProvider)
		{
			m_dataProvider = dataProvider;
			dataProvider.BinaryDataReceived += HandleBinaryDataReceived;
			dataProvider.TextReceived += new EventHandler<TextReadyEventArgs>(m_dataProvider_DataReceived);
		}

		private void HandleBinaryDataReceived (object sender, BinaryDataReadyEventArgs e)
		{
			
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
		}

		public event EventHandler<WeightUpdatedEventArgs> WeightAdded;

		protected virtual void OnWeightSubtraced(WeightUpdatedEventArgs args)
		{
		}

		public event EventHandler<WeightUpdatedEventArgs> WeightSubtracted;

		protected virtual void OnWeightUpdated(WeightUpdatedEventArgs args)
		{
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

		public void Dispose()
		{
		}
	}
}
