using System;
using System.Collections.Generic;
using System.Threading;
using Dalvaria.WasteOnBoard.Util;
using Xunit;

namespace WasteOnBoard.Tests.Util
{
	public class LoggerTests
	{
		[Fact]
		public void StoresAnEntryInItsSQLiteLogAndReadsItBack()
		{
			string message = "stored " + Guid.NewGuid();
			Logger.Info("LoggerTests", message);

			List<LogItem> found = null;
			for (int i = 0; i < 300 && (found == null || found.Count == 0); i++) {
				Thread.Sleep(100);
				found = LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => item.Message == message,
					new[] { LogItem.LogLevel.Info }, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1)).Result;
			}

			LogItem log = Assert.Single(found);
			Assert.Equal("LoggerTests", log.Source);
			Assert.True(log.Id > 0);
		}

		/// <summary>
		/// Logs are offered for upload only when an error was stored in the day window; the
		/// upload starts up to 3000 entries before the first such error.
		/// </summary>
		[Fact]
		public void TheLogUploadIsGatedByAnErrorInTheDayWindow()
		{
			var old = new LogItem("Error", "LoggerTests", "old " + Guid.NewGuid(), "") { UtcTime = DateTime.UtcNow.AddDays(-10) };
			LogSQLiteDatabaseHelper.Default.Insert(old).Wait();
			Assert.Null(Logger.GetErrorIfAny(0));

			var fresh = new LogItem("Error", "LoggerTests", "fresh " + Guid.NewGuid(), "");
			LogSQLiteDatabaseHelper.Default.Insert(fresh).Wait();
			LogItem first = Logger.GetErrorIfAny(-7);

			Assert.NotNull(first);
			Assert.True(first.Id <= fresh.Id && first.Id != old.Id);
			Assert.True(first.UtcTime >= DateTime.UtcNow.AddDays(-7));
			Assert.True(Logger.GetLineTime(Math.Max(first.Id - 3000, 0)) <= first.UtcTime);
		}
	}
}
