using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.DORBENO
{
	/// <summary>
	/// The DORBENO screens' background work: log-off of the current session, and the app's logs
	/// packed and sent to the back office.
	/// </summary>
	public static class DORBENOMachine
	{
		public const string LogUploaderSource = "LogUploader";

		static readonly LogSender _chatService = new LogSender ();

		public static LogSender ChatServiceInstance { get { return _chatService; } }

		public static TaskScheduler GetScheduler ()
		{
			return TaskScheduler.Default;
		}

		/// <summary>
		/// Logs the current session off, noting whether its inspection was completed.
		/// </summary>
		public static Task<bool> LogoffAsync (bool virCompleted)
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			return Task.Run (() =>
			{
				session.VirCompleted = virCompleted;
				session.LogOff (false, true);
				return true;
			});
		}

		/// <summary>
		/// The folder the app's log files are written to.
		/// </summary>
		public static string PrepareLogsPath ()
		{
			var path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments), "Library", "Log");
			Directory.CreateDirectory (path);
			return path;
		}

		/// <summary>
		/// Packs the log files of the last days (0: all) into zipName beside the log folder; gives
		/// the error, or null.
		/// </summary>
		public static Exception ZipLogsFile (int days, string zipName)
		{
			try
			{
				var logs = PrepareLogsPath ();
				var since = days > 0 ? DateTime.Now.AddDays (-days) : DateTime.MinValue;
				using (var zip = new ZipOutputStream (File.Create (Path.Combine (Path.GetDirectoryName (logs), zipName))))
				{
					foreach (var file in Directory.GetFiles (logs, "*", SearchOption.AllDirectories).Where (f => File.GetLastWriteTime (f) >= since))
					{
						zip.PutNextEntry (new ZipEntry (file.Substring (logs.Length).TrimStart (Path.DirectorySeparatorChar)));
						using (var input = File.OpenRead (file))
							input.CopyTo (zip);
						zip.CloseEntry ();
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.Warn (LogUploaderSource, "Zipping the logs failed: " + ex.Message);
				return ex;
			}
		}

		/// <summary>
		/// True when the zip to send is missing, so there is nothing to attach.
		/// </summary>
		public static bool SendEmailZipHasError (string zipPath)
		{
			return !File.Exists (zipPath);
		}

		public class LogSender
		{
			/// <summary>
			/// Sends the errors and the log of the last day to the back office through the session,
			/// under its driver; the task fails when they could not be sent.
			/// </summary>
			public Task<bool> SendLog (FileHelper.LogFiles logs)
			{
				var session = AppDelegateCommon.SharedInstance.Session;
				return Task.Run (() =>
				{
					Logger.Info (LogUploaderSource, "Sending logs " + logs.Name);
					session.SendLogAndError (DateTime.UtcNow.AddDays (-1), DateTime.UtcNow, session.LoginInfo.DriverId);
					return true;
				});
			}
		}
	}
}
