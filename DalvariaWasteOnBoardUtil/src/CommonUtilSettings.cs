using System;
using System.Globalization;
using Foundation;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// The app's settings that the utilities read, kept in the user defaults (the Settings bundle
	/// registers their defaults through IOSSettings).
	/// </summary>
	public class CommonUtilSettings
	{
		public static CommonUtilSettings Default { get; } = new CommonUtilSettings(NSUserDefaults.StandardUserDefaults);

		private readonly NSUserDefaults m_defaults;

		public CommonUtilSettings(NSUserDefaults defaults)
		{
			m_defaults = defaults;
		}

		public bool SQLiteIsInstalled
		{
			get { return m_defaults.StringForKey("SQLiteIsInstalled") == null || m_defaults.BoolForKey("SQLiteIsInstalled"); }
			set { m_defaults.SetBool(value, "SQLiteIsInstalled"); }
		}

		public bool AppStarted
		{
			get { return m_defaults.BoolForKey("AppStarted"); }
			set { m_defaults.SetBool(value, "AppStarted"); }
		}

		public bool KeepLogsLocally
		{
			get { return m_defaults.BoolForKey("KeepLogsLocally"); }
			set { m_defaults.SetBool(value, "KeepLogsLocally"); }
		}

		/// <summary>
		/// The lowest LogItem.LogLevel that is uploaded.
		/// </summary>
		public int LogMinLevel
		{
			get { return (int) m_defaults.IntForKey("LogMinLevel"); }
			set { m_defaults.SetInt(value, "LogMinLevel"); }
		}

		/// <summary>
		/// Whether errors and logs are always (true) or never (false) sent after a crash; null
		/// until the driver has chosen.
		/// </summary>
		public bool? ErrorReportAndLogSubmission
		{
			get { return m_defaults.StringForKey("ErrorReportAndLogSubmission") == null ? (bool?) null : m_defaults.BoolForKey("ErrorReportAndLogSubmission"); }
			set { if (value.HasValue) m_defaults.SetBool(value.Value, "ErrorReportAndLogSubmission"); else m_defaults.RemoveObject("ErrorReportAndLogSubmission"); }
		}

		public DateTime LastDateLogToDevice
		{
			get { return GetDate("LastDateLogToDevice"); }
			set { SetDate("LastDateLogToDevice", value); }
		}

		public DateTime LastDateLoggedToComposite
		{
			get { return GetDate("LastDateLoggedToComposite"); }
			set { SetDate("LastDateLoggedToComposite", value); }
		}

		public string deviceId
		{
			get { return m_defaults.StringForKey("deviceId") ?? (deviceId = Guid.NewGuid().ToString()); }
			set { m_defaults.SetString(value, "deviceId"); }
		}

		/// <summary>
		/// The language of the texts, e.g. "en".
		/// </summary>
		public string Language
		{
			get { return m_defaults.StringForKey("Language") ?? "en"; }
			set { m_defaults.SetString(value, "Language"); }
		}

		/// <summary>
		/// Milliseconds between the scale's no-data checks.
		/// </summary>
		public int ScaleRelatedTimeInterval
		{
			get { return m_defaults.StringForKey("ScaleRelatedTimeInterval") == null ? 5000 : (int) m_defaults.IntForKey("ScaleRelatedTimeInterval"); }
			set { m_defaults.SetInt(value, "ScaleRelatedTimeInterval"); }
		}

		public void Save()
		{
			m_defaults.Synchronize();
		}

		private DateTime GetDate(string key)
		{
			string text = m_defaults.StringForKey(key);
			return text == null ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		private void SetDate(string key, DateTime value)
		{
			m_defaults.SetString(value.ToString("o", CultureInfo.InvariantCulture), key);
		}
	}
}
