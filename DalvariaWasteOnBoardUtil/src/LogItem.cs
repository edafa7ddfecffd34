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

		/// <summary>
		/// A new entry of the given level name (e.g. "Info"), stamped now on this thread.
		/// </summary>
		public LogItem(string level, string source, string message, string stackTrace)
		{
			DateTime now = DateTime.UtcNow;
			m_utcTime = now;
			LogTimeStamp = now.ToEpoch();
			m_Level = level;
			m_ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			m_Source = source;
			m_Message = message;
			m_StackTrace = stackTrace;
		}

		public LogItem(string message, LogLevel level)
			: this(level.ToString(), null, message, null)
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
		public int Id { get { return m_Id; } set { m_Id = value; } }
		
		[Indexed]
		public DateTime UtcTime { get { return m_utcTime; } set { m_utcTime = value; } }
		
		/// <summary>
		/// Level is stored as text of at most ten characters and indexed, alongside the indexed
		/// time, for filtering logs.
		/// </summary>
		[MaxLength(10), Indexed]
		public string Level { get { return m_Level; } set { m_Level = value; } }
		
		public int ThreadId { get { return m_ThreadId; } set { m_ThreadId = value; } }
		
		/// <summary>
		/// The source is stored with at most fifty characters.
		/// </summary>
		[MaxLength(50)]
		public string Source { get { return m_Source; } set { m_Source = value; } }
		
		public string Message { get { return m_Message; } set { m_Message = value; } }
		public string StackTrace { get { return m_StackTrace; } set { m_StackTrace = value; } }

		/// <summary>
		/// Seconds since 1970-01-01 UTC when the entry was made.
		/// </summary>
		public double LogTimeStamp { get; set; }

		[MaxLength(50)]
		public string DeviceId { get; set; }

		/// <summary>
		/// Groups the entries written for one API call; 0 when none.
		/// </summary>
		[Indexed]
		public int APICallId { get; set; }
	}
}
