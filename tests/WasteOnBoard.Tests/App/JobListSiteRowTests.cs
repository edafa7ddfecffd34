/*
 * Builds a session with three jobs on one route and checks what ModelData reports for the job
 * list's site rows. The first two jobs share customer, address and number, so they form site 0
 * with two jobs, and the third forms site 1. The test then starts the first job and checks that
 * only site 0's group gains an arrival time.
 */
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.JobList;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class JobListSiteRowTests
	{
		[Fact]
		public void AJobListRowFindsItsSiteAndJobInTheSessionsSiteGroups()
		{
			// Gives the test thread a current SynchronizationContext before the Session is built.
			// Without it, SynchronizationContext.Current is null on this thread.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var first = new Job { RouteId = 1, Extra = new JobExtra(), CustName = "Smith", CustAddress1 = "1 High St", CustCity = "Leeds", CustId = "C-7", ServiceDescription = "Empty bin" };
			var second = new Job { RouteId = 1, CustName = "Smith", CustAddress1 = "1 High St", CustCity = "Leeds", CustId = "C-7", ServiceDescription = "Swap bin" };
			// An empty CustName and a different address put this job in a site of its own. That
			// site's name then falls back to the text passed to GetSiteName.
			var other = new Job { RouteId = 1, Extra = new JobExtra(), CustName = "", CustAddress1 = "9 Low Rd" };
			session.Jobs.AddRange(new[] { first, second, other });

			var site = ModelData.GetJobSiteData(session, 0, 0, true);
			Assert.Equal("Smith", site.GetSiteName("No name"));
			Assert.Equal("1 High St, Leeds", site.GetAddress());
			Assert.Equal("C-7", site.ClientNumber);
			Assert.False(site.Exited);
			// GetSiteName returns its argument here because site 1's customer name is empty.
			Assert.Equal("No name", ModelData.GetJobSiteData(session, 0, 1, true).GetSiteName("No name"));
			// The last index picks a job within the site. Index 1 of site 0 is second, the order
			// in which the jobs were added.
			Assert.Same(second, ModelData.GetJob(session, 0, 0, 1));
			Assert.Null(site.JobSiteGroup.ArrivedSiteAt);
			Assert.Null(site.JobSiteGroup.LeftSiteAt);

			// a started job's site shows its time; a site not started shows none of another's
			session.StartJob(first);
			// The site data is fetched again after StartJob rather than reusing the earlier site,
			// which was read before the start.
			Assert.NotNull(ModelData.GetJobSiteData(session, 0, 0, true).JobSiteGroup.ArrivedSiteAt);
			Assert.Null(ModelData.GetJobSiteData(session, 0, 1, true).JobSiteGroup.ArrivedSiteAt);
		}
	}
}
