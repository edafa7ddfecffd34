using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Util
{
	public static partial class MyHelper
	{
		/// <summary>
		/// The newest log entry of the current session's selected job; null without a session,
		/// a selected job or any log.
		/// </summary>
		public static JobLog LastLog
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance == null ? null : AppDelegateCommon.SharedInstance.Session;
				var job = session == null ? null : session.SelectedJob;
				if (job == null || job.Logs.Count == 0)
					return null;
				// The job's log list keeps the newest entry first.
				return job.Logs[0];
			}
		}
	}
}
