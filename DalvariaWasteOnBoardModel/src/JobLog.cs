/*
 * One timestamped entry in a job's log, holding a message and optionally a data object with its
 * activity type.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class JobLog
	{
		public string Message;
		public object Data;
		public JobLogActivityType DataType;
		/// <summary>
		/// Stamped with local time when the entry is created, whichever constructor is used.
		/// </summary>
		public DateTime EventTime = DateTime.Now;

		public JobLog()
		{
		}

		public JobLog (string msg)
		{
			Message = msg;
		}

		public JobLog (string msg, object data, JobLogActivityType dataType)
		{
			Message = msg;
			Data = data;
			DataType = dataType;
		}
	}
}
