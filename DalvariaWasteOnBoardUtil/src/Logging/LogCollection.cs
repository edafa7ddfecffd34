using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Web.Data.CommonMessage
{
	/// <summary>
	/// Log entries gathered for one upload. Info and Error entries can carry the entries of lower
	/// rank that belong to them (Warns), which go up with them.
	/// </summary>
	public class LogCollection
	{
		private readonly ConditionalWeakTable<LogItem, LoggedEntry> m_entries = new ConditionalWeakTable<LogItem, LoggedEntry>();

		public List<LogItem> Logs { get; set; } = new List<LogItem>();

		public Info[] Infos
		{
			get { return Logs.Where(l => l.Level == LogItem.LogLevel.Info.ToString()).Select(l => (Info)m_entries.GetValue(l, item => new Info(item))).ToArray(); }
		}

		public Error[] Errors
		{
			get {
				return Logs.Where(l => l.Level == LogItem.LogLevel.Warn.ToString() || l.Level == LogItem.LogLevel.Error.ToString() || l.Level == LogItem.LogLevel.Fatal.ToString())
					.Select(l => (Error)m_entries.GetValue(l, item => new Error(item))).ToArray();
			}
		}

		public Task Push(LogItem item)
		{
			Logs.Add(item);
			return Task.FromResult(true);
		}
	}

	/// <summary>
	/// An entry with the entries attached to it.
	/// </summary>
	public abstract class LoggedEntry
	{
		protected LoggedEntry(LogItem log)
		{
			Log = log;
		}

		public LogItem Log { get; }

		public string Source
		{
			get { return Log.Source; }
		}

		public LogCollection Warns { get; } = new LogCollection();
	}

	/// <summary>
	/// An Info entry with the entries attached to it.
	/// </summary>
	public class Info : LoggedEntry
	{
		public Info(LogItem log) : base(log)
		{
		}
	}

	/// <summary>
	/// A Warn, Error or Fatal entry with the entries attached to it.
	/// </summary>
	public class Error : LoggedEntry
	{
		public Error(LogItem log) : base(log)
		{
		}
	}
}
