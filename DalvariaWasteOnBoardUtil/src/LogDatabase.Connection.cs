using System;
using System.Threading.Tasks;
using SQLite;

namespace Dalvaria.WasteOnBoard.Util
{
	public partial class LogDatabase
	{
		public LogDatabase(string databasePath)
			: base(databasePath)
		{
		}

		/// <summary>
		/// The connection under this asynchronous one; statements on it run one at a time.
		/// </summary>
		private SQLiteConnectionWithLock Connection
		{
			get { return GetConnection(); }
		}
	}

	internal static class LogDatabaseConnectionExtensions
	{
		public static Task<int> ExecuteAsync(this SQLiteConnectionWithLock connection, string query, params object[] args)
		{
			return Task.Run(() => {
				using (connection.Lock())
					return connection.Execute(query, args);
			});
		}
	}
}
