using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// What the household header records of each evacuated or failed job, so the steps can be undone:
	/// the anchor job, each job's one-based position, when and with which status.
	/// </summary>
	[Serializable]
	public class JobUndoDetail
	{
		public Job Job { get; set; }
		public List<Tuple<string, int>> JobIndex { get; } = new List<Tuple<string, int>>();
		public List<DateTime> Timestamp { get; } = new List<DateTime>();
		public List<JobStatus> StatusType { get; } = new List<JobStatus>();
	}

	/// <summary>
	/// Job numbers with their new sequence; Save sends the jobs named here to the back office.
	/// </summary>
	[Serializable]
	public class JobSequenceList : List<Tuple<string, int>>
	{
		readonly Session m_session;

		public JobSequenceList(Session session)
		{
			m_session = session;
		}

		public void Save()
		{
			m_session.SaveJobSequence();
		}
	}

	/// <summary>
	/// Whether the driver of the session saves job sequences (Normal) or keeps them in memory only.
	/// </summary>
	public enum DriverType
	{
		Normal,
		CoDriver
	}
}
