using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DriverMessages
{
	/// <summary>
	/// The jobs of today's session as the driver messages name them.
	/// </summary>
	public class TodaysJobList
	{
		/// <summary>
		/// The numbers of the group's jobs still in the session, comma separated.
		/// </summary>
		public string GetJobInfoValueString(Session session, JobSiteGroup jobSiteGroup)
		{
			if (jobSiteGroup == null)
				return string.Empty;
			var jobs = jobSiteGroup.JobSites.SelectMany(site => site.Jobs).Where(job => session.Jobs.Contains(job));
			return string.Join(", ", jobs.Select(job => job.JobNumber));
		}
	}
}
