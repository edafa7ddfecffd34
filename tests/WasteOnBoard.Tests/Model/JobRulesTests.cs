/*
 * Tests job state rules, the job-list filter, and reordering through a Session. NewSession
 * installs a default SynchronizationContext before it builds the session over
 * FakeSessionDal.Create. Each job is on route 1 with an address derived from its customer name, so
 * jobs of the same customer share a site. A refused transition throws ArgumentException and leaves
 * the job and its logs unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	public class JobRulesTests
	{
		static Session NewSession(params Job[] jobs)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			session.Jobs.AddRange(jobs);
			return session;
		}

		static Job NewJob(string number, string customer, string city)
		{
			return new Job(number, customer) { RouteId = 1, CustAddress1 = customer + " street", CustCity = city };
		}

		[Fact]
		public void AJobIsStartedBeforeItIsCompletedAndAFinishedJobIsNotFinishedAgain()
		{
			var job = NewJob("1", "Smith", "Leeds");
			var session = NewSession(job);

			// Completing a job that was never started is refused, and the message names the job
			// and both states.
			var notStarted = Assert.Throws<ArgumentException>(() => session.CompleteJob(job));
			Assert.StartsWith("Job 1 is NotStarted: it cannot become Completed.", notStarted.Message);
			session.StartJob(job);
			Assert.True(job.AllowCompleteOrFail);
			session.CompleteJob(job);
			// The log count is taken here so that the refused calls below can be shown to add no
			// log entry.
			var logs = job.Logs.Count;

			Assert.Throws<ArgumentException>(() => session.CompleteJob(job));
			Assert.Throws<ArgumentException>(() => session.StartJob(job));
			Assert.Equal(JobStatus.Completed, job.JobStatus);
			Assert.Equal(logs, job.Logs.Count);

			// a job failed as not put out may be reset to uncompleted
			var notOut = NewJob("2", "Jones", "York");
			session.Jobs.Add(notOut);
			session.StartJob(notOut);
			// A job failed as not put out may later be reset to uncompleted.
			session.FailJob(notOut, "N", "Not out");
			Assert.True(notOut.CanAllowResetToUncompleted);
		}

		[Fact]
		public void TheFilterGroupsBySuburbListsJobsApartAndHidesWhatItDoesNotPass()
		{
			var leeds1 = NewJob("1", "Smith", "Leeds");
			var leeds2 = NewJob("2", "Smith", "Leeds");
			var york = NewJob("3", "Jones", "York");
			var session = NewSession(leeds1, leeds2, york);
			var filter = session.JobListFilter;

			filter.GroupBy = JobGroupByMethod.Suburb;
			Assert.Equal(new[] { "Leeds", "York" }, session.JobSiteGroups.Select(g => g.Name));
			// Both Leeds jobs are Smith's at "Smith street", so they aggregate into one site
			// holding 2 jobs.
			Assert.Equal(2, session.JobSiteGroups[0].JobSites.Single().Jobs.Count);

			filter.AggregateByJobSite = false;
			// With aggregation off, each Leeds job becomes a site of its own.
			Assert.Equal(2, session.JobSiteGroups[0].JobSites.Count);

			session.StartJob(york);
			filter.JobStateFilterList = new List<JobStatus> { JobStatus.Processing };
			filter.CurrentStateFilter = JobStateFilter.Custom;
			// The Custom filter shows only states in JobStateFilterList, so only the processing
			// York job remains, alone in the only group.
			Assert.Same(york, session.JobSiteGroups.Single().JobSites.Single().Jobs.Single());

			session.CompleteJob(york);
			filter.CurrentStateFilter = JobStateFilter.All;
			filter.ShowCompletedJobs = false;
			// Hiding completed jobs drops York's only job, and with it York's whole group.
			Assert.Equal(new[] { "Leeds" }, session.JobSiteGroups.Select(g => g.Name));
		}

		[Fact]
		public void MovedJobsTakeTheirNewPlaceAndSequence()
		{
			var first = NewJob("1", "Smith", "Leeds");
			var second = NewJob("2", "Jones", "Leeds");
			var third = NewJob("3", "Brown", "Leeds");
			var session = NewSession(first, second, third);

			// The single move takes the job at position 2 to the front.
			session.ReOrderJobs(new List<MoveRowOperation> { new MoveRowOperation(0, 2, 0) });

			Assert.Equal(new[] { third, first, second }, session.Jobs);
			// Sequence numbers are given again from 1 in the new order.
			Assert.Equal(new[] { 1, 2, 3 }, session.Jobs.Select(j => j.Sequence));
			Assert.Equal(new[] { "Brown", "Smith", "Jones" }, session.JobSiteGroups[0].JobSites.Select(s => s.CustName));
		}
	}
}
