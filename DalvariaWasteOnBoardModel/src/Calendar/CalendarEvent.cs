using System;

namespace Dalvaria.WasteOnBoard.Model.Calendar
{
	/// <summary>
	/// How a job's schedule is given: a day, a start time, a start and end time, or a window.
	/// </summary>
	public enum CalendarEventType
	{
		Date,
		Time,
		EndTime,
		TimeWindow,
		EndTimeWindow
	}

	/// <summary>
	/// When a job is scheduled, and the id of the device calendar's event made for it.
	/// </summary>
	[Serializable]
	public class CalendarEvent
	{
		public CalendarEvent(CalendarEventType type, DateTime date)
			: this(type, date, date, null)
		{
		}

		public CalendarEvent(CalendarEventType type, DateTime startTime, DateTime endTime, string eventId)
		{
			Type = type;
			StartTime = startTime;
			EndTime = endTime;
			EventId = eventId;
		}

		public CalendarEventType Type { get; private set; }

		public DateTime StartTime { get; private set; }

		public DateTime EndTime { get; private set; }

		public string EventId { get; private set; }
	}
}
