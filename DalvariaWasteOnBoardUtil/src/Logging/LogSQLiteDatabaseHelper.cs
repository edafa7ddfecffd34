using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// The log store: LogItem rows in the SQLite database at Logger.GetDatabasePathFull, and a
	/// text file per level and day beside it as a cache that keeps entries the database missed.
	/// </summary>
	public class LogSQLiteDatabaseHelper
	{
		private static readonly object s_lock = new object();
		private static SQLiteConnection s_connection;

		public static LogSQLiteDatabaseHelper Default { get; } = new LogSQLiteDatabaseHelper();

		private static readonly string LogCacheDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Logger.GetDatabasePathFull)), "Log");

		private static SQLiteConnection Connection
		{
			get {
				if (s_connection == null) {
					Directory.CreateDirectory(Path.GetDirectoryName(Logger.GetDatabasePathFull));
					s_connection = new SQLiteConnection(Logger.GetDatabasePathFull);
					// the log file may be written by another process of the app at the same time
					s_connection.BusyTimeout = TimeSpan.FromSeconds(10);
					s_connection.CreateTable<LogItem>();
				}
				return s_connection;
			}
		}

		public void CreateTable<T>() where T : new()
		{
			lock (s_lock)
				Connection.CreateTable<T>();
		}

		/// <summary>
		/// The local store is quick: the work is done before the task is handed back.
		/// </summary>
		public Task<bool> Insert<T>(T item)
		{
			lock (s_lock)
				return Task.FromResult(Connection.Insert(item) > 0);
		}

		/// <summary>
		/// The entries of the given levels made between the two times (both included) that pass the predicate.
		/// </summary>
		public Task<List<T>> GetData<T>(Func<T, bool> predicate, IEnumerable<LogItem.LogLevel> levels, DateTime startTimeUtc, DateTime endTimeUtc)
			where T : LogItem, new()
		{
			return GetData<T>(item => item.UtcTime >= startTimeUtc && item.UtcTime <= endTimeUtc && predicate(item), levels);
		}

		public Task<List<T>> GetData<T>(Func<T, bool> predicate, IEnumerable<LogItem.LogLevel> levels)
			where T : LogItem, new()
		{
			var levelNames = new HashSet<string>(levels.Select(l => l.ToString()));
			lock (s_lock)
				return Task.FromResult(Connection.Table<T>().ToList().Where(item => levelNames.Contains(item.Level) && predicate(item)).ToList());
		}

		/// <summary>
		/// Deletes the given entries; onFailed is called for each one that could not be deleted.
		/// </summary>
		public void DeleteData<T>(Func<T, bool> onFailed, IEnumerable<T> items)
			where T : LogItem
		{
			lock (s_lock) {
				foreach (T item in items) {
					try {
						int deleted = item.Id > 0
							? Connection.Execute("delete from LogItem where Id = ?", item.Id)
							: Connection.Execute("delete from LogItem where APICallId = ? and APICallId > 0", item.APICallId);
						if (deleted == 0)
							onFailed(item);
					} catch (SQLiteException) {
						onFailed(item);
					}
				}
			}
		}

		/// <summary>
		/// Appends the entry to its level's text file of the day.
		/// </summary>
		public Task CacheLog(LogItem log)
		{
			string dir = Path.Combine(LogCacheDir, log.Level ?? "Info");
			string line = String.Format(Logger.LogTextFormat, log.Level, log.LogTimeStamp, log.Source, log.Message, log.StackTrace);
			lock (s_lock) {
				Directory.CreateDirectory(dir);
				File.AppendAllText(Path.Combine(dir, String.Format("{0:yyyyMMdd}.txt", log.UtcTime)), line + Environment.NewLine);
			}
			return Task.FromResult(true);
		}
	}
}
