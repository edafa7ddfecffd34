using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// The inProgress flag can only be set from inside this assembly.
	/// </summary>
	public class StatusReportArgs : EventArgs
	{
		public StatusReportArgs(string status)
		{
			Status = status;
		}

		internal StatusReportArgs(string status, bool inProgress)
			: this(status)
		{
			InProgress = inProgress;
		}

		/// <summary>
		/// The status text, and whether the work it tells of still goes on.
		/// </summary>
		public string Status { get; private set; }

		public bool InProgress { get; private set; }
	}
}
