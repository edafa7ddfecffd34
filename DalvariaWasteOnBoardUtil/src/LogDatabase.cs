/*
 * Maintenance operations on the LogItem table through the underlying SQLite connection: age-based
 * pruning, deleting chosen items, clearing everything, and committing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Foundation;
using SQLite;

namespace Dalvaria.WasteOnBoard.Util
{
	public partial class LogDatabase : SQLiteAsyncConnection
	{
		/// <summary>
		/// Deletes rows whose UtcTime is at or before now minus the given days. For example, 7
		/// removes everything logged up to exactly seven days ago.
		/// </summary>
		public async void RemoveOldLogs (int olderThanDays)
		{
			Debug.WriteLine ("Remove Old Logs");
			// UtcTime is stored as ticks, so the cut-off is bound as a DateTime.
			await Connection.ExecuteAsync("delete from LogItem where UtcTime <= ?", DateTime.UtcNow.AddDays(-olderThanDays));
		}

		public void Commit ()
		{
			Debug.WriteLine ("Commit Log Database");
			Connection.Commit();
		}

		public async void RemoveLogItems (IEnumerable<LogItem> items)
		{
            Debug.WriteLine ("RemoveLogItems");
            foreach (LogItem item in items) {
                // Items are matched by Id when it is positive, otherwise by a positive APICallId.
                // Items with neither are skipped.
                if (item.Id > 0)
				    await Connection.ExecuteAsync ("delete from LogItem where Id = ?", item.Id);
                else if (item.APICallId > 0)
                    await Connection.ExecuteAsync ("delete from LogItem where APICallId = ?", item.APICallId);
			}
		}
		
		public async void ClearLogs ()
		{
			Debug.WriteLine ("ClearLogs");
			await Connection.ExecuteAsync("delete from LogItem");
			// Runs after the delete, so SQLite rebuilds the file without the freed pages and the
			// file can shrink.
			await Connection.ExecuteAsync("vacuum");
		}


	}
}
