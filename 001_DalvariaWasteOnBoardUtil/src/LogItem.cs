using System;
using SQLite;

namespace Dalvaria.WasteOnBoard.Util
{
	public class LogItem
	{
		public enum LogLevel
		{
			Debug = 0,
			Info = 1,
			Warn = 2,
			Error = 3,
			Fatal = 4,
			Data = 5,
			Connection = 6,
			DataError = 7,
			NullReference = 8,
		}
		
		public LogItem()
		{
		}
		private int m_Id;
		private DateTime m_utcTime;
		private string m_Level;
		private int m_ThreadId;
		private string m_Source;
		private string m_Message;
		private string m_StackTrace;

		/// <summary>
		/// SQLite-net assigns the key on insert, so leave it unset for new rows.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int Id { set { m_Id = value; } }
		
		[Indexed]
		public DateTime UtcTime { set { m_utcTime = value; } }
		
		/// <summary>
		/// Level is stored as text of at most ten characters and indexed, alongside the indexed
		/// time, for filtering logs.
		/// </summary>
		[MaxLength(10), Indexed]
		public string Level { set { m_Level = value; } }
		
		public int ThreadId { set { m_ThreadId = value; } }
		
		/// <summary>
		/// The source is stored with at most fifty characters.
		/// </summary>
		[MaxLength(50)]
		public string Source { set { m_Source = value; } }
		
		public string Message { set { m_Message = value; } }
		public string StackTrace { set { m_StackTrace = value; } }
	}
}
