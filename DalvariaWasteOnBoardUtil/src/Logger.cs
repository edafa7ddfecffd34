/*
 * Static logging for the app. Every level method (Debug, Info, Warn, Error, Fatal, Data,
 * DataError, Connection) ends in LogOutput. LogOutput writes one formatted line to NSLog, or to
 * standard error where NSLog is absent, then stores a LogItem in the SQLite log store through
 * LogSQLiteDatabaseHelper and caches it. Init opens the store once and records in
 * CommonUtilSettings when SQLite cannot be loaded. The remaining methods read stored entries back:
 * the first error, the time of an entry, or entries by level for upload. They also remove stored
 * entries and their CSV view through MyConsole.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using Foundation;
using Dalvaria.WasteOnBoard.Web.Data.CommonMessage;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Util
{
	public partial class Logger
	{
		const string LogDir = "log";
		/// <summary>
		/// Fields are type, the current UTC time as epoch seconds printed with no decimals
		/// ("{1:0}"), source, message and stack trace, in that order.
		/// </summary>
		public const string LogTextFormat = "Type:{0} -> |{1:0}|Source:{2}|Message{3}|StackTrace{4}";
		const string LogPath = "{0}{1:yyyyMMdd}.txt";
		const string LogMessageExtra = @"{0}->{1}";


		/// <summary>
		/// The SQLite file lives at Documents/Library/Database/log.sqlite; GetDatabasePathFull
		/// exposes the same path publicly.
		/// </summary>
		private static readonly string GetDatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Database/log.sqlite");
		public static readonly string GetDatabasePathFull = GetDatabasePath;

		private static readonly string LogInfoDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Info");
		private static readonly string LogWarningDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Warning");
		private static readonly string LogErrorDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Error");
		private static readonly string LogFatalDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Fatal");
		private static readonly string LogDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Data");
		private static readonly string LogConnectionDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/Connection");

		private static readonly string LogDataError = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/DataError");
		private static readonly string LogNullRefence = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library/Log/NullRefence");



		/// <summary>
		/// Binds the native NSLog; LogOutput always passes "%@" as the format and the text as its
		/// single argument, so any '%' inside a message is printed literally.
		/// </summary>
		[DllImport("/System/Library/Frameworks/Foundation.framework/Foundation", EntryPoint = "NSLog")]
		private static extern void NSLog(IntPtr format, IntPtr arg1);

		// NSLog exists only where the Foundation framework does; elsewhere the device log is the error output.
		private static readonly bool HasNSLog = File.Exists("/System/Library/Frameworks/Foundation.framework/Foundation");

		#region properties
		public static bool ShowErrorAndFatalOnly { get; set; }
		#endregion //properties

		/// <summary>
		/// Last Environment.TickCount at which each Connection key was stored; it is read and
		/// written only by checkShouldLog.
		/// </summary>
		static Dictionary<string, int> s_lastLoggingTimes = new Dictionary<string, int>();
		/// <summary>
		/// Lets a key through when it is new or its last pass was more than 800 ms ago, and only
		/// then records the new time. Example: a key passes at tick 1000, is refused at 1500
		/// (difference 500), and passes again at 1900 (difference 900). Math.Abs keeps the
		/// difference positive when TickCount wraps to negative.
		/// </summary>
		static Func<string,bool> checkShouldLog = (key) =>
		{
			int nowTicks = Environment.TickCount;
			int lastTicks;
			bool is_Log = !s_lastLoggingTimes.TryGetValue(key, out lastTicks) || Math.Abs(nowTicks - lastTicks) > 800;
			if (is_Log)
			{
				s_lastLoggingTimes[key] = nowTicks;
			}
			return is_Log;
		};

		#region static method

		public static void Init()
		{
			// test if SQlite is already installed, if not the errormessages get supressed and log dbase instantiating doesn't work.
			try
			{
				// The log store is opened (its database at GetDatabasePathFull, with its table),
				// which loads SQLite; reading this member checks it. A failure is recorded as
				// SQLiteIsInstalled = false and saved.
				LogSQLiteDatabaseHelper.Default.CreateTable<LogItem>();
				// Marked inited here so that LogOutput does not create the table a second time.
				_logDbInited = true;
				SQLite.SQLite3.LibVersionNumber();
			}
			catch (Exception ex)
			{
				// Walks the whole InnerException chain into one string, so the root cause of a
				// load failure is printed too.
				string fout = "";
				do
				{
					fout += ex.ToString() + " ...... ";
					ex = ex.InnerException;
				} while (ex != null);
				Console.WriteLine("*** Exception:" + fout);
				CommonUtilSettings.Default.SQLiteIsInstalled = false;
				CommonUtilSettings.Default.Save();
				Console.WriteLine("SQLiteIsInstalled:" + CommonUtilSettings.Default.SQLiteIsInstalled);
			}
			// set initial settings
			if (!CommonUtilSettings.Default.AppStarted)
			{
				// Until the app has started once, the device log date is reset to the minimum
				// value and the CSV log file is rebuilt.
				CommonUtilSettings.Default.LastDateLogToDevice = DateTime.MinValue;
				MyConsole.RefreshLogCSVFile();
			}
		}

		public static void LogRecover(bool recover, string msg)
		{
			// Stored with type "Recover" and msg as both message and stack trace.
			LogOutput("Recover", "Logger", msg, msg);
		}

		/// <summary>
		/// Volatile because LogOutput reads and writes it from whatever thread logs. It is cleared
		/// after a SQLite error, so the next call creates the table again.
		/// </summary>
		private static volatile bool _logDbInited = false;

		public static async void AppendLogs(IEnumerable<LogItem> logs)
		{
			// Stores only the number of given entries, as one log line.
			LogOutput("AppendLogs", "Logger", logs.Count().ToString(), logs.Count().ToString());
		}

		public static void ClearLogs()
		{
		}

		/// <summary>
		/// The first error (or fatal) entry stored since the given day (days from now, negative
		/// for the past), or null when none was stored.
		/// </summary>
		public static LogItem GetErrorIfAny(int days)
		{
			return LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => true, new[] { LogItem.LogLevel.Error, LogItem.LogLevel.Fatal }, DateTime.UtcNow.AddDays(days), DateTime.UtcNow).Result
				.OrderBy(item => item.Id).FirstOrDefault();
		}

		/// <summary>
		/// When the entry at the given line of the log store (its Id), or the first one after it,
		/// was stored; now when there is none.
		/// </summary>
		public static DateTime GetLineTime(int lineNum)
		{
			var entries = LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => item.Id >= lineNum, (LogItem.LogLevel[])Enum.GetValues(typeof(LogItem.LogLevel))).Result;
			return entries.Count == 0 ? DateTime.UtcNow : entries.OrderBy(item => item.Id).First().UtcTime;
		}

		/// <summary>
		/// remove logs
		/// </summary>
		/// <param name="logs"></param>
		/// <param name="deviceId"></param>
		public static void RemoveLogs(List<LogItem> logs, string deviceId)
		{
			bool allerased = true;
			// With nothing to remove, or when logs must stay on the device, only the upload time
			// is stamped and the CSV file refreshed; no entry is deleted.
			if (logs == null || logs.Count < 1 || CommonUtilSettings.Default.KeepLogsLocally)
			{
				//if no logs provided, we just set the log getting time and return
				CommonUtilSettings.Default.LastDateLoggedToComposite = DateTime.UtcNow;
				MyConsole.RefreshLogCSVFile();
				return;
			}

			new LogSQLiteDatabaseHelper().DeleteData<LogItem>(item => allerased = false, logs);
			// The upload time is stamped only while allerased is still true after DeleteData
			// returns.
			if (allerased)
			{
				CommonUtilSettings.Default.LastDateLoggedToComposite = DateTime.UtcNow;
			}
			MyConsole.RefreshLogCSVFile();
		}

		private async void RemoveLogs(IEnumerable<string> files)
		{
			StringBuilder faileedfiles = new StringBuilder();
			IList<string> deleted = new List<string>();
			// Deletion runs on a pool thread. A file that cannot be deleted is added to a
			// ';'-separated list and the loop goes on.
			await Task.Run(() =>
			{
				foreach (string file in files)
				{
					var fileinfo = new FileInfo(file);
					try
					{
						fileinfo.Delete();
						deleted.Add(file);

					}
					catch (Exception)
					{
						faileedfiles.Append(file);
						faileedfiles.Append(";");
					}
				}
			});
			if (faileedfiles.Length > 0)
			{
				// Reported only after all files were tried, as one alert listing every failed
				// file.
				MyConsole.AlertOverLAN("failed to delet the files:" + faileedfiles.ToString());
			}
		}

		public static void DeleteLogItems(IEnumerable<LogItem> logitems)
		{

		}

		public static void Debug(string source, string format, params object[] p)
		{
			// The formatted text goes to the overload with the empty default stack trace.
			Debug(source, String.Format(format, p));
		}

		public static void Debug(string source, string msg, string stacktrace, params object[] p)
		{
			Debug(source, String.Format(msg, p), stacktrace);
		}


		public static void Debug(string source, string msg, string stacktrace = "")
		{
			LogOutput("Debug", source, msg, stacktrace);
		}

		/// <summary>
		/// Logs the entry into the calling method, under the caller's source.
		/// </summary>
		public static void TraceMethod(string source, [System.Runtime.CompilerServices.CallerMemberName] string member = "")
		{
			Debug(source, "Entered " + member);
		}

		public static void DataError(string source, string message)
		{
			LogOutput("DataError", source, message, null);
		}

		/// <summary>
		/// A message of the back office that could not be read: its type is the source.
		/// </summary>
		public static void DataError(Int32 messageId, String messageType, Exception ex)
		{
			// The message id is put in front of the exception message, e.g. "42: Input string was
			// not in a correct format."
			LogOutput("DataError", messageType, messageId + ": " + ex.Message, ex.StackTrace);
		}

		public static void Connection(string source, string msg, params object[] args)
		{
			LogOutput("Connection", source, String.Format(msg, args), null);
		}

		public static void Connection(string source, Exception ex, string messageAffix)
		{
			LogOutput("Connection", source, ex.Message + messageAffix, ex.StackTrace);
		}

		public static void Info(string source, string msg, params object[] args)
		{
			Info(source, String.Format(msg, args));
		}

		public static void Info(string source, Exception ex, string messageAffix)
		{
			Info(source, ex.Message + messageAffix, ex.StackTrace);
		}

		public static void Info(string source, string msg, string stacktrace = "")
		{
			LogOutput("Info", source, msg, stacktrace);
		}

		public static void Warn(string source, string msg, string stacktrace = "")
		{
			// Also echoed to the console at once, before the stored entry.
			Console.WriteLine("-- Warning - " + source + " : " + msg);
			LogOutput("Warn", source, msg, stacktrace);
		}

		public static void ErrorAndDebugThrow(string source, Exception ex)
		{
			LogOutput("Error", source, ex.Message, ex.StackTrace);
			// The exception is logged as Error before it is thrown on to the caller.
			throw ex;
		}

		public static void NullRefence(string source, NullReferenceException exception, string messageAffix)
		{
			// Stored under type "Error", not a separate type.
			Error(source, exception, messageAffix);
		}

		public static void NullRefence(string source, NullReferenceException exception)
		{
			NullRefence(source, exception, "");
		}
		public static void Error(string source, string msg, params object[] args)
		{
			LogOutput("Error", source, String.Format(msg, args), null);
		}

		public static void Error(string source, Exception ex)
		{
			Error(source, ex, "");
		}

		public static void Error(string source, Exception ex, string messageAffix)
		{
			LogOutput("Error", source, ex.Message + messageAffix, ex.StackTrace);
		}

		public static void Fatal(string source, Exception ex)
		{
			Fatal(source, ex, "");
		}

		public static void Fatal(string source, Exception ex, string messageAffix)
		{
			LogOutput("Fatal", source, ex.Message + messageAffix, ex.StackTrace);
		}

		public static void Fatal(string source, string msg)
		{
			LogOutput("Fatal", source, msg, null);
		}

		public static void Fatal(string source, string msg, string stacktrace)
		{
			LogOutput("Fatal", source, msg, stacktrace);
		}

		public static void Data(string source, Exception ex)
		{
			Data(source, ex, "");
		}

		public static void Data(string source, Exception ex, string messageAffix)
		{
			LogOutput("Data", source, ex.Message + messageAffix, ex.StackTrace);
		}

		public static void Data(string source, string msg)
		{
			LogOutput("Data", source, msg, null);
		}

		public static void Data(string source, string msg, string stacktrace)
		{
			LogOutput("Data", source, msg, stacktrace);
		}

		private static async void LogOutput(string type, string source, string msg, string stackTrace)
		{
			// Everything logged is prefixed "LoggerUI:", then shaped by LogTextFormat.
			var nsstring = "LoggerUI:" + (String.Format(LogTextFormat, type, DateTime.UtcNow.ToEpoch(), source, msg, stackTrace));
			if (HasNSLog)
				NSLog(NSString.CreateNative("%@"),
					NSString.CreateNative(nsstring));
			else
				Console.Error.WriteLine(nsstring);
			LogItem log = null;
			if (!(type != "Info"
			    || type != "Data"
			    || type != "Connection"
			    || type != "Warn"
			    || type != "Error"
			    ))
			{
				return;
			}

			try
			{
				if (type == "Connection")
				{
					// Connection entries are throttled by source plus message, so a repeating
					// connection failure is stored at most once per 800 ms.
					string key = String.Concat(source, "_", msg);
					bool checkresult = checkShouldLog(key);
					if (!checkresult)
					{
						return;
					}
					else
					{
						Console.WriteLine("-- log connection. key:" + key);
					}
				}

				// Creates the table lazily when Init has not run or a SQLite error reset the flag.
				if (!_logDbInited)
				{
					(new LogSQLiteDatabaseHelper()).CreateTable<LogItem>();
					_logDbInited = true;
				}

				log = new LogItem(type, source, msg, stackTrace);
				// Each entry is tagged with this device's id before it is inserted.
				log.DeviceId = CommonUtilSettings.Default.deviceId;
				bool isWriteonIphoneSuccess = await LogSQLiteDatabaseHelper.Default.Insert<LogItem>(log);
			}
			catch (SQLite.SQLiteException ex)
			{
				// Catching here keeps a failed store from throwing out of this async void method,
				// where nothing could catch it.
				_logDbInited = false; // for sqlexception, we may need to recreate the table
				Console.WriteLine("****SQlite***EXCEPTION: " + ex.Message + ex.StackTrace);
			}
			catch (Exception ex)
			{
				Console.WriteLine("****EXCEPTION: " + ex.Message + ex.StackTrace);
			}
			finally
			{
				// The cache step runs whenever the LogItem was built, even if inserting it failed.
				if (log != null)
				{
					try
					{
						await LogSQLiteDatabaseHelper.Default.CacheLog(log);
					}
					catch (Exception ex)
					{
						Console.WriteLine("*** Error caching:" + ex.Message + " " + ex.StackTrace);
					}
				}
			}
		}

		private static async Task<List<LogItem>> AppendLogs(IEnumerable<LogItem.LogLevel> loglevels, DateTime startTimeUtc, DateTime endTimeUtc)
		{
			// Filters both in the query and by the entry's own timestamp converted to UTC,
			// including both ends of the range; entries without a timestamp are left out.
			List<LogItem> logitems = await LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item =>
					item.LogTimeStamp != null
					&& item.LogTimeStamp.ToUtcTime() >= startTimeUtc
					&& item.LogTimeStamp.ToUtcTime() <= endTimeUtc,
				loglevels,
				startTimeUtc,
				endTimeUtc);

			return logitems;
		}

		/// <summary>
		/// Appends logs for particular log level
		/// </summary>
		/// <param name="loglevels"></param>
		/// <returns></returns>
		private static async Task<List<LogItem>> AppendLogs(IEnumerable<LogItem.LogLevel> loglevels)
		{
			try
			{
				List<LogItem> logitems = await LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => true, loglevels);
				// Fetched entries are stamped with the current device id and handed to MyConsole's
				// upload list before being returned.
				logitems.ForEach(item => item.DeviceId = CommonUtilSettings.Default.deviceId);
				MyConsole.InUploadLogsList(logitems);
				return logitems;

			}
			catch (Exception ex)
			{
				Console.WriteLine("*** Error:" + ex.Message + "" + ex.StackTrace);
				LogOutput("Error", "Appendlogs", "failed:" + ex.Message, ex.StackTrace);
				// On failure the error is logged and null is returned, so callers get null rather
				// than an empty list.
				return null;
			}
		}

		#endregion //static method
	}
}
