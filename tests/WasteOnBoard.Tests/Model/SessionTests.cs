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
		public void AJobIsStartedThenCompleted()
		{
			var job = NewJob(1, "Smith", "1 High St");
			var session = NewSession(job);

			Assert.Equal(JobStatus.NotStarted, job.JobStatus);
			session.StartJob(job);
			Assert.Equal(JobStatus.Processing, job.JobStatus);
			Assert.True(job.AllowCompleteOrFail);
			session.CompleteJob(job);
			Assert.Equal(JobStatus.Completed, job.JobStatus);
		}

		[Fact]
		public void AFailedJobKeepsItsFailureCode()
		{
			var job = NewJob(1, "Smith", "1 High St");
			var session = NewSession(job);

			session.StartJob(job);
			session.FailJob(job, "N", "Not out");

			Assert.Equal(JobStatus.Failed, job.JobStatus);
			Assert.Equal("N", job.FailureCode);
			Assert.True(job.CanAllowResetToUncompleted);
		}

		[Fact]
		public void SelectingAJobRaisesSelectedJobChanged()
		{
			var first = NewJob(1, "Smith", "1 High St");
			var second = NewJob(1, "Jones", "2 High St");
			var session = NewSession(first, second);
			int changes = 0;
			session.SelectedJobChanged += (sender, e) => changes++;

			session.SelectedJob = first;
			session.SelectedJob = first;
			session.SelectedJob = new Job();

			Assert.Equal(1, changes);
			Assert.Same(first, session.SelectedJob);
			Assert.True(session.HasNextJob);
		}

		[Fact]
		public void JobsOfOneCustomerShareASiteWithinTheirRoute()
		{
			var session = NewSession(NewJob(1, "Smith", "1 High St"), NewJob(1, "Jones", "2 High St"),
				NewJob(1, "Smith", "1 High St"), NewJob(2, "Smith", "1 High St"));

			var groups = session.JobSiteGroups;

			Assert.Equal(2, groups.Count);
			Assert.Equal(new[] { 2, 1 }, groups[0].JobSites.Select(s => s.Jobs.Count));
			Assert.Single(groups[1].JobSites);
		}

		[Fact]
		public void LoginWithoutVirReportIsNotYetKnown()
		{
			var session = NewSession();
			StatusChangedEventArgs change = null;
			session.StatusUpdated += (sender, e) => change = e;

			session.SetStatus(SessionStatus.LoginSuccessful);

			Assert.Equal(SessionStatus.NotYetKnown, session.Status);
			Assert.Equal(SessionStatus.Init, change.OldStatus);
		}
	}
}
