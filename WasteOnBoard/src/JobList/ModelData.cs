using System;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobList
{
	/// <summary>
	/// Finds the session's job sites and jobs by their place in the job list: group, site and job
	/// index, as the list's rows hold them.
	/// </summary>
	public static class ModelData
	{
		public static JobSiteData GetJobSiteData(Session session, int siteGroupIndex, int siteIndex, bool isToSite)
		{
			var group = session.JobSiteGroups[siteGroupIndex];
			// A group header row has no site of its own; it shows its first site.
			if (siteIndex < 0)
				return new JobSiteData(group, group.JobSites[0], isToSite);
			// A site's row shows its own site's times: the site in a group of its own.
			var own = new JobSiteGroup(group.GroupBy);
			own.JobSites.Add(group.JobSites[siteIndex]);
			return new JobSiteData(own, own.JobSites[0], isToSite);
		}

		/// <summary>
		/// The first site that has a job whose last dispatcher operation is of this kind, or null.
		/// </summary>
		public static JobSiteData GetJobSiteData(Session session, OperationAction operation)
		{
			foreach (var group in session.JobSiteGroups)
				foreach (var site in group.JobSites)
					if (site.Jobs.Any(j => j.LastOperation != null && j.LastOperation.Action == operation))
						return new JobSiteData(group, site, true);
			return null;
		}

		public static Job GetJob(Session session, int siteGroupIndex, int siteIndex, int jobIndex)
		{
			return session.JobSiteGroups[siteGroupIndex].JobSites[siteIndex].Jobs[jobIndex];
		}
	}

	/// <summary>
	/// A job site with the group it belongs to, as one job list row shows it.
	/// </summary>
	public class JobSiteData
	{
		public JobSiteData(JobSiteGroup group, JobSite site, bool isToSite)
		{
			JobSiteGroup = group;
			JobSite = site;
			IsToSite = isToSite;
		}

		public JobSiteGroup JobSiteGroup { get; private set; }
		public JobSite JobSite { get; private set; }
		public bool IsToSite { get; private set; }

		/// <summary>A job of the site has a dispatcher change the driver has not read.</summary>
		public bool Unread { get { return JobSite.Jobs.Any(j => j.LastOperation != null && j.LastOperation.IsUnread); } }

		/// <summary>Every job of the site is completed or failed.</summary>
		public bool Exited { get { return JobSite.Jobs.All(j => j.JobStatus == JobStatus.Completed || j.JobStatus == JobStatus.Failed); } }

		/// <summary>A dispatcher change sent to the site is still waiting to be committed.</summary>
		public bool RemotePrinted { get { return JobSite.Jobs.Any(j => j.HasRemoteUpdateNotCommitted); } }

		public string ClientNumber { get { return JobSite.Jobs[0].CustId; } }

		/// <summary>The site's customer is not an active customer (a one-off or stopped account).</summary>
		public bool HasPermTemp { get { return JobSite.Jobs.Any(j => j.CustomerStatus != CustomerStatus.Active); } }

		public string GetAddress()
		{
			return string.Join(", ", new[] { JobSite.CustAddress1, JobSite.CustAddress2, JobSite.CustCity }.Where(a => !string.IsNullOrEmpty(a)));
		}

		public string GetSiteName(string noName)
		{
			return string.IsNullOrEmpty(JobSite.CustName) ? noName : JobSite.CustName;
		}
	}

	public static class DateTimeDisplayExtensions
	{
		/// <summary>A time shown as the device's local date and short time.</summary>
		public static string ToLocalTimeDisplayString(this DateTime time)
		{
			return time.ToLocalTime().ToString("g");
		}
	}
}
