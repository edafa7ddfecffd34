// Moved aside from Logger.cs; it stays out of the build (see the csproj): these upload the log store's
// entries through LogCollection to the earlier app's log service, which no part of this program provides.
// The app's errors and logs go to the back office through Session.SendLogAndError.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Web.Data.CommonMessage;

namespace Dalvaria.WasteOnBoard.Util
{
	public partial class Logger
	{
		/// <summary>
		/// Info entries of the window form the base of the upload. With none, or with no warnings
		/// when warnings are wanted, the work goes to UploadErrorLogs instead and this method
		/// stops.
		/// </summary>
		public static async void UploadLogs(string deviceId, DateTime startUtcTime, DateTime endUtcTime)
		{
			List<LogItem> logInfos = await AppendLogs(new List<LogItem.LogLevel>() { LogItem.LogLevel.Info }, startUtcTime, endUtcTime);
			if (logInfos == null || logInfos.Count == 0)
			{
				UploadErrorLogs(startUtcTime, endUtcTime, deviceId);
				return;
			}
			LogCollection warningLogs = new LogCollection();
			// Warnings are fetched only when the configured LogMinLevel ranks above Warn.
			// Otherwise warningLogs.Logs stays the empty list, so the loop below adds nothing and
			// only the Info entries go up.
			if (LogItem.LogLevel.Warn < (LogItem.LogLevel)CommonUtilSettings.Default.LogMinLevel)
			{
				warningLogs.Logs = await AppendLogs(new List<LogItem.LogLevel>() { LogItem.LogLevel.Warn }, startUtcTime, endUtcTime);

				if (warningLogs.Logs == null || warningLogs.Logs.Count == 0)
				{
					UploadErrorLogs(startUtcTime, endUtcTime, deviceId);
					return;
				}
			}
			LogCollection logCol = new LogCollection();
			logCol.Logs = logInfos;
			foreach (LogItem warn in warningLogs.Logs)
			{
				// Infos is rebuilt on every pass. The collection's weak table hands back the same
				// Info wrapper for the same LogItem, so messages attached here stay with that
				// entry when it goes up.
				Info tmplogCol = Array.Find<Info>(logCol.Infos, (info) =>
				{
					// Sources match regardless of case: a warning from "scale" joins an Info entry
					// from "Scale". A warning with no matching source goes up as an entry of its
					// own.
					return String.Compare(info != null ? info.Source : null, warn.Source, StringComparison.InvariantCultureIgnoreCase) == 0;
				});

				if (tmplogCol == null)
				{
					logCol.Logs.Add(warn);
				}
				else
				{
					tmplogCol.Warns.Logs.Add(new LogItem(warn.Message, LogItem.LogLevel.Info));
				}
			}

			await logCol.UpLoad(deviceId, startUtcTime, endUtcTime);
		}


		public static async void UploadInfoLogs(DateTime startUtcTime, DateTime endUtcTime, string deviceId)
		{
			// for the first time of log upload, we should create table for sqlite db
			try
			{
				// The static flag makes the table creation happen once per process, before the
				// first read.
				if (!_logDbInited)
				{
					new LogSQLiteDatabaseHelper().CreateTable<LogItem>();
					_logDbInited = true;
				}
				List<LogItem> logitems = await AppendLogs(new List<LogItem.LogLevel>() { LogItem.LogLevel.Info }, startUtcTime, endUtcTime);
				MyConsole.InUploadLogsList(logitems);
				LogCollection logcol = null;
				logcol = new LogCollection();
				// Every entry is stamped with this device's id before it goes up.
				logitems.ForEach((item) =>
				{
					item.DeviceId = deviceId;
				});
				logcol.Logs = logitems;
				if (logcol != null)
				{
					await logcol.UpLoad(deviceId, startUtcTime, endUtcTime);
				}
			}
			catch (Exception ee)
			{
				// Any exception from reading or uploading is logged under "AppendLogs" and ends
				// the call without rethrowing.
				LogOutput("AppendLogs", "Logger", "" + ee.Message, ee.StackTrace);
				return;
			}
		}//end UploadInfoLogs

		/// <summary>
		/// uplaod logs
		/// </summary>
		/// <param name="startUtcTime"></param>
		/// <param name="endUtcTime"></param>
		/// <param name="deviceId"></param>
		public static async void UploadErrorLogs(DateTime startUtcTime, DateTime endUtcTime, string deviceId)
		{
			List<LogItem> warningLogs = await AppendLogs(new List<LogItem.LogLevel>() { LogItem.LogLevel.Warn }, startUtcTime, endUtcTime);
			List<LogItem> infoLogs = null;
			// Info entries are read only when LogMinLevel ranks above Warn. In that branch the
			// method stops only when both lists are empty; otherwise it stops when there are no
			// warnings.
			if (LogItem.LogLevel.Warn < (LogItem.LogLevel)CommonUtilSettings.Default.LogMinLevel)
			{
				infoLogs = await AppendLogs(new List<LogItem.LogLevel>() { LogItem.LogLevel.Info }, startUtcTime, endUtcTime);

				if ((infoLogs == null || infoLogs.Count == 0) && (warningLogs == null || warningLogs.Count == 0))
				{
					return;
				}
			}
			else if (warningLogs == null || warningLogs.Count == 0)
			{
				return;
			}
			else if (warningLogs != null && warningLogs.Count > 0)
			{
				MyConsole.InWarnningList(warningLogs);
			}

			LogCollection logCol = new LogCollection();
			logCol.Logs.AddRange(warningLogs);
			if (infoLogs != null && infoLogs.Count > 0)
			{
				MyConsole.InInfoList(infoLogs);
				List<LogItem> tmpLogs = new List<LogItem>();
				foreach (LogItem info in infoLogs)
				{
					// Errors covers only Warn, Error and Fatal entries, which here are the
					// warnings. An Info entry whose source matches one is attached to it as an
					// Info-level item.
					Error tmplogCol = Array.Find<Error>(logCol.Errors, (error) =>
					{
						return String.Compare(error != null ? error.Source : null, info.Source, StringComparison.InvariantCultureIgnoreCase) == 0;
					});

					if (tmplogCol == null)
					{
						tmpLogs.Add(info);
					}
					else
					{
						tmplogCol.Warns.Logs.Add(new LogItem(info.Message, LogItem.LogLevel.Info));
					}
				}
				// Unmatched Info entries are held in tmpLogs and added only after the loop, so the
				// Errors lookup above sees warnings alone.
				logCol.Logs.AddRange(tmpLogs);
			}

			if (logCol.Logs.Count > 0)
			{
				await logCol.UpLoad(deviceId, startUtcTime, endUtcTime);
				return;
			}
		}

		public static void UpLoadAllLogs(DateTime startTimeUtc, DateTime endTimeUtc, string deviceId)
		{
			// All seven levels of the window are read synchronously through Result, so this call
			// blocks until the store answers.
			List<LogItem> logs = LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => true,
				new List<LogItem.LogLevel>() { LogItem.LogLevel.Debug, LogItem.LogLevel.Fatal, LogItem.LogLevel.Info, LogItem.LogLevel.Warn, LogItem.LogLevel.Error, LogItem.LogLevel.Connection, LogItem.LogLevel.Data }, startTimeUtc, endTimeUtc).Result;
			LogCollection logCol = new LogCollection();
			foreach (LogItem item in logs)
			{
				if (item != null)
				{
					item.DeviceId = deviceId;
					logCol.Push(item).Wait();
				}
			}
			if (logCol != null)
			{
				try
				{
					logCol.UpLoad(deviceId, startTimeUtc, endTimeUtc).Wait();
					// The entries are removed from the store only after the upload returned
					// without an exception. A failure leaves them stored and is logged as
					// "FAILED!!!".
					RemoveLogs(logs, deviceId);
				}
				catch (Exception ee)
				{
					LogOutput("UpLoadAlLogs", "Logger", "FAILED!!!" + ee.Message, ee.StackTrace);
					return;
				}
			}
		}
	}
}
