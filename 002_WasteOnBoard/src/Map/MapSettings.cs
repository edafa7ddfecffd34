using System;

namespace WasteOnBoard.Map
{
	[Serializable]
	public class MapSettings
	{
		/// <summary>
		/// The order of these members matters: the settings screen casts the tapped row number
		/// straight to a mode, so row 0 is Map, 1 Satellite and 2 Hybrid.
		/// </summary>
		public enum MapMode
		{
			Map,
			Satellite,
			Hybrid
		}

		MapMode m_mode;
		bool m_showTipSites;
		bool m_showDepots;
		bool m_showFuelStops;
		bool m_showMyGpsTrack;
		bool m_myGpsTrackRecordingSelected;
		string m_myGpsTrackSelectedId;

		public MapSettings ()
		{
		}

		public event EventHandler Updated;

		/// <summary>
		/// Raised only from setters that see a real change, so assigning an unchanged value never
		/// notifies listeners.
		/// </summary>
		void OnUpdated ()
		{
			if (Updated != null)
			{
				Updated (this, EventArgs.Empty);
			}
		}

		public MapMode Mode
		{
			set
			{
				if (m_mode != value)
				{
					m_mode = value;

					OnUpdated ();
				}
			}
		}

		public bool ShowTipSites
		{
			set
			{
				if (m_showTipSites != value)
				{
					m_showTipSites = value;

					OnUpdated ();
				}
			}
		}

		public bool ShowDepots
		{
			set
			{
				if (m_showDepots != value)
				{
					m_showDepots = value;

					OnUpdated ();
				}
			}
		}

		public bool ShowFuelStops
		{
			set
			{
				if (m_showFuelStops != value)
				{
					m_showFuelStops = value;

					OnUpdated ();
				}
			}
		}

		public bool ShowMyGpsTrack
		{
			set
			{
				if (m_showMyGpsTrack != value)
				{
					m_showMyGpsTrack = value;

					OnUpdated ();
				}
			}
		}

		/// <summary>
		/// Unlike the display flags, this one and the selected track id change silently, without
		/// raising Updated.
		/// </summary>
		public bool MyGpsTrackRecordingSelected
		{
			set
			{
				m_myGpsTrackRecordingSelected = value;
			}
		}

		public string MyGpsTrackSelectedId
		{
			get
			{
				return m_myGpsTrackSelectedId;
			}
			set
			{
				m_myGpsTrackSelectedId = value;
			}
		}
	}
}
