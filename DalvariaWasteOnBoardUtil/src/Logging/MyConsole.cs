using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// The developer's console: traces of the log uploads, alerts, and the CSV copy of the stored log.
	/// </summary>
	public static class MyConsole
	{
		public static readonly string LogCSVFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Logger.GetDatabasePathFull)), "Log", "log.csv");

		public static void InUploadLogsList(List<LogItem> logs)
		{
			Trace("upload", logs);
		}

		public static void InWarnningList(List<LogItem> logs)
		{
			Trace("warning", logs);
		}

		public static void InInfoList(List<LogItem> logs)
		{
			Trace("info", logs);
		}

		private static void Trace(string list, List<LogItem> logs)
		{
			Console.WriteLine("-- {0} list: {1} entries", list, logs == null ? 0 : logs.Count);
		}

		/// <summary>
		/// There is no LAN listener here: the alert goes to the error output.
		/// </summary>
		public static void AlertOverLAN(string message)
		{
			Console.Error.WriteLine("-- alert: " + message);
		}

		/// <summary>
		/// Writes the stored entries made since the last upload to the CSV file.
		/// </summary>
		public static void RefreshLogCSVFile()
		{
			DateTime since = CommonUtilSettings.Default.LastDateLoggedToComposite;
			var levels = (LogItem.LogLevel[]) Enum.GetValues(typeof(LogItem.LogLevel));
			List<LogItem> logs = LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => item.UtcTime >= since, levels).Result;
			Directory.CreateDirectory(Path.GetDirectoryName(LogCSVFile));
			File.WriteAllLines(LogCSVFile, new[] { "UtcTime,Level,Source,Message" }
				.Concat(logs.Select(l => String.Join(",", new[] { l.UtcTime.ToString("o"), l.Level, l.Source, l.Message }.Select(Csv)))));
			CommonUtilSettings.Default.LastDateLogToDevice = DateTime.UtcNow;
		}

		private static string Csv(string value)
		{
			return "\"" + (value ?? "").Replace("\"", "\"\"") + "\"";
		}
	}
}
