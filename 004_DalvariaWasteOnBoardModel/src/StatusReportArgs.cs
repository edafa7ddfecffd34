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
			
		}

		internal StatusReportArgs(string status, bool inProgress)
		{
		}
	}
}
