using Foundation;

namespace Dalvaria.WasteOnBoard.Model.Settings
{
	/// <summary>
	/// The settings the GPS track code reads: configured limits (Config) and the state kept between
	/// runs (GlobalSettings), both held in the user defaults.
	/// </summary>
	public class WobConfigFactory
	{
		public static WobConfigFactory Instance { get; } = new WobConfigFactory(NSUserDefaults.StandardUserDefaults);

		public static WobConfig Config
		{
			get { return Instance.m_config; }
		}

		readonly WobConfig m_config;

		public WobConfigFactory(NSUserDefaults defaults)
		{
			m_config = new WobConfig(defaults);
			GlobalSettings = new GlobalSettings(defaults);
		}

		public GlobalSettings GlobalSettings { get; private set; }
	}

	public class WobConfig
	{
		public WobConfig(NSUserDefaults defaults)
		{
			GpsTrack = new GpsTrackSettings(defaults);
		}

		public GpsTrackSettings GpsTrack { get; private set; }
	}

	/// <summary>
	/// Limits for recording points, in metres; a setting left unset takes its default.
	/// </summary>
	public class GpsTrackSettings
	{
		readonly NSUserDefaults m_defaults;

		public GpsTrackSettings(NSUserDefaults defaults)
		{
			m_defaults = defaults;
		}

		double Read(string key, double defaultValue)
		{
			return m_defaults.StringForKey(key) == null ? defaultValue : m_defaults.DoubleForKey(key);
		}

		/// <summary>
		/// A fix less accurate than this is not recorded as a new position.
		/// </summary>
		public double MaxHoriAccuracy
		{
			get { return Read("GpsTrackMaxHoriAccuracy", 50); }
		}

		/// <summary>
		/// A move shorter than this counts as standing still.
		/// </summary>
		public double StationaryDistanceThreshold
		{
			get { return Read("GpsTrackStationaryDistanceThreshold", 10); }
		}

		/// <summary>
		/// The job's weight is shown and can be entered on the pickup card.
		/// </summary>
		public bool ShowWeight
		{
			get { return m_defaults.BoolForKey("GpsTrackShowWeight"); }
		}

		/// <summary>
		/// The track list shows the job number of each track.
		/// </summary>
		public bool UseJobs
		{
			get { return m_defaults.BoolForKey("GpsTrackUseJobs"); }
		}
	}

	/// <summary>
	/// State of the current session's track recording; Save writes it out.
	/// </summary>
	public class GlobalSettings
	{
		readonly NSUserDefaults m_defaults;

		public GlobalSettings(NSUserDefaults defaults)
		{
			m_defaults = defaults;
		}

		public int CurrentSessionLegIndex
		{
			get { return (int)m_defaults.IntForKey("CurrentSessionLegIndex"); }
			set { m_defaults.SetInt(value, "CurrentSessionLegIndex"); }
		}

		/// <summary>
		/// Id of the track being recorded, empty when none is.
		/// </summary>
		public string LastTrackId
		{
			get { return m_defaults.StringForKey("LastTrackId") ?? string.Empty; }
			set { m_defaults.SetString(value, "LastTrackId"); }
		}

		public void Save()
		{
			m_defaults.Synchronize();
		}
	}
}
