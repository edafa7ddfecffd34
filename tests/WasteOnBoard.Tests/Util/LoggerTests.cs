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
	}
}
