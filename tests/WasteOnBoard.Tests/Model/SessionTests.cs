/*
 * Tests how Session groups its jobs into sites per route, and how SetStatus maps a successful
 * log-on. NewSession installs a default SynchronizationContext and builds the session over
 * FakeSessionDal.Create before adding the jobs.
 */
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	public class SessionTests
	{
		static Session NewSession(params Job[] jobs)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			session.Jobs.AddRange(jobs);
			return session;
		}

		static Job NewJob(int route, string customer, string address)
		{
			return new Job { RouteId = route, CustName = customer, CustAddress1 = address };
		}

		[Fact]
		public void JobsOfOneCustomerShareASiteWithinTheirRoute()
		{
			var session = NewSession(NewJob(1, "Smith", "1 High St"), NewJob(1, "Jones", "2 High St"),
				NewJob(1, "Smith", "1 High St"), NewJob(2, "Smith", "1 High St"));

			var groups = session.JobSiteGroups;

			Assert.Equal(2, groups.Count);
			// Route 1 gives Smith's two jobs one site ahead of Jones's single site.
			Assert.Equal(new[] { 2, 1 }, groups[0].JobSites.Select(s => s.Jobs.Count));
			// The same customer on route 2 gets a separate group and site, so sites never span
			// routes.
			Assert.Single(groups[1].JobSites);
		}

		[Fact]
		public void LoginWithoutVirReportIsNotYetKnown()
		{
			var session = NewSession();
			StatusChangedEventArgs change = null;
			session.StatusUpdated += (sender, e) => change = e;

			session.SetStatus(SessionStatus.LoginSuccessful);

			// A successful log-on with no VIR report ends in NotYetKnown rather than
			// LoginSuccessful.
			Assert.Equal(SessionStatus.NotYetKnown, session.Status);
			// A new session starts in Init, which the change event reports as the old status.
			Assert.Equal(SessionStatus.Init, change.OldStatus);
		}
	}
}
