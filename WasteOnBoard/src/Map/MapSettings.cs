/*
 * Holds one user's map display choices: map mode, which kinds of site show, and which GPS track is
 * shown. Each display setter raises Updated only when the value changes; the two track-selection
 * setters raise nothing. Retrieve reads five of the flags from NSUserDefaults under keys built
 * from the user id; this class does not write them.
 */
using System;
using Foundation;

namespace WasteOnBoard.Map
{
	[Serializable]
	public class MapSettings
	{
		/// <summary>
		/// Table rows pick the mode by number: row 0 Map, 1 Satellite, 2 Hybrid.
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
		bool m_showPreDrivenRoutes;
		bool m_showWeightOfLoad;
		/// <summary>
		/// Part of every defaults key; the parameterless constructor leaves it null, which gives
		/// keys such as "MapSettings..ShowDepots".
		/// </summary>
		string m_userId;

		/// <summary>
		/// The map shows the tip sites, depots and fuel stops until they are turned off.
		/// </summary>
		public MapSettings ()
		{
			m_showTipSites = true;
			m_showDepots = true;
			m_showFuelStops = true;
		}

		/// <summary>
		/// Settings of one user: Retrieve reads that user's stored flags.
		/// </summary>
		public MapSettings (string userId)
			: this ()
		{
			m_userId = userId;
		}

		/// <summary>True once Retrieve has read the stored flags.</summary>
		public bool Retrieved { get; set; }

		/// <summary>
		/// Reads the user's flags from the user defaults ("MapSettings.{user}.{flag}"); a flag never
		/// stored keeps its value. Then marks the settings retrieved and calls back.
		/// </summary>
		public void Retrieve (Action retrieved)
		{
			var defaults = NSUserDefaults.StandardUserDefaults;
			// Presence is tested first because BoolForKey returns false for a missing key, which
			// would turn off the flags that default to on.
			Func<string, bool, bool> read = (name, current) =>
				defaults.StringForKey ("MapSettings." + m_userId + "." + name) == null ? current : defaults.BoolForKey ("MapSettings." + m_userId + "." + name);
			m_showTipSites = read ("ShowTipSites", m_showTipSites);
			m_showDepots = read ("ShowDepots", m_showDepots);
			m_showFuelStops = read ("ShowFuelStops", m_showFuelStops);
			m_showPreDrivenRoutes = read ("ShowPreDrivenRoutes", m_showPreDrivenRoutes);
			m_showWeightOfLoad = read ("ShowWeightOfLoad", m_showWeightOfLoad);
			// Retrieved is set before the callback runs, so the callback already sees it true; a
			// null callback throws here.
			Retrieved = true;
			retrieved ();
		}

		public bool ShowPreDrivenRoutes
		{
			get
			{
				return m_showPreDrivenRoutes;
			}
			set
			{
				// Setting the same value raises nothing.
				if (m_showPreDrivenRoutes != value)
				{
					m_showPreDrivenRoutes = value;

					OnUpdated ();
				}
			}
		}

		public bool ShowWeightOfLoad
		{
			get
			{
				return m_showWeightOfLoad;
			}
			set
			{
				if (m_showWeightOfLoad != value)
				{
					m_showWeightOfLoad = value;

					OnUpdated ();
				}
			}
		}

		public event EventHandler Updated;

		void OnUpdated ()
		{
			if (Updated != null)
			{
				Updated (this, EventArgs.Empty);
			}
		}

		public MapMode Mode
		{
			// Mode can only be set; nothing here reads it back.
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
			get
			{
				return m_showTipSites;
			}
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
			get
			{
				return m_showDepots;
			}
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
			get
			{
				return m_showFuelStops;
			}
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
			get
			{
				return m_showMyGpsTrack;
			}
			set
			{
				if (m_showMyGpsTrack != value)
				{
					m_showMyGpsTrack = value;

					OnUpdated ();
				}
			}
		}

		public bool MyGpsTrackRecordingSelected
		{
			get
			{
				return m_myGpsTrackRecordingSelected;
			}
			set
			{
				// No Updated is raised here, so a track change reaches listeners only when
				// ShowMyGpsTrack changes along with it.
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
