/*
 * Works jobs of the sample day's route through a Session whose DAL talks to the back office from
 * DcsLogOnTests.StartBackOffice. The tests check both the session's model and the messages the
 * back office printed. Each test logs on as truck 12 with LogOn, which also starts the first
 * route, then works jobs. It calls Flush so the queued messages are sent before the printed log is
 * read. The third test has the back office send a new order from new-order.xml and follows it from
 * offer to acceptance.
 */
using System;
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using DcsBackOffice;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	/// <summary>
	/// The job list, the work on jobs and the dispatcher's changes, through the session and the DCS data
	/// access against the back-office stand-in with its sample day (truck 12, driver 7, route PAPER-S).
	/// </summary>
	public class DcsJobTests
	{
		/// <summary>
		/// Logs on and requires the status to stay NotYetKnown, then starts the first route. Every
		/// test here works jobs only after this.
		/// </summary>
		static Session LogOn(BackOffice office)
		{
			var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
			Assert.Equal(SessionStatus.NotYetKnown, session.Status);
			Assert.True(session.TryStartRoute(session.Routes[0]));
			return session;
		}

		/// <summary>
		/// Single fails the test if no job, or more than one job, has that customer name.
		/// </summary>
		static Job JobOf(Session session, string customer)
		{
			return session.Jobs.Single(j => j.CustName == customer);
		}

		/// <summary>
		/// Sends the DAL's queued messages and fails the test when Flush returns false, so the log
		/// read afterwards holds them.
		/// </summary>
		static void Flush(Session session)
		{
			Assert.True(((DcsSessionDal)session.SessionDal).Flush());
		}

		[Fact]
		public void TheRoutesJobsAreListedBySiteAndTheFilterNarrowsThem()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = LogOn(office);

				// The route's three sites form one group, named from the route code and its
				// description; none of them is done yet.
				var group = Assert.Single(session.JobSiteGroups);
				Assert.Equal("PAPER-S - Paper, south", group.Name);
				Assert.Equal(new[] { "Southbridge School", "Print Shop Ink", "Town Hall Southbridge" }, group.JobSites.Select(s => s.CustName));
				Assert.Equal("0 of 3 done", group.Detail);

				var school = JobOf(session, "Southbridge School");
				session.StartJob(school);
				session.CompleteJob(school);
				session.JobListFilter.CurrentStateFilter = JobStateFilter.Todo;

				// the day's figures, and the job's container type (the order line's equipment type) in its own
				Assert.Equal(new[] { 3, 1, 2 }, new[] { session.Statistics.Jobs.ScheduledCount, session.Statistics.Jobs.CompletedCount, session.Statistics.Jobs.PendingCount });
				// C660 is the container type of the completed job only, so its row counts 1
				// scheduled and 1 completed.
				var bin660 = session.Statistics.Bins.Single(b => b.Id == "C660");
				Assert.Equal(new object[] { "Container 660 l", 1, 1 }, new object[] { bin660.Name, bin660.ScheduledCount, bin660.CompletedCount });

				Assert.Equal(new[] { "Print Shop Ink", "Town Hall Southbridge" }, Assert.Single(session.JobSiteGroups).JobSites.Select(s => s.CustName));
			}
		}

		[Fact]
		public void AStartedJobIsCompletedAnotherFailedWithAReasonCodeAndTheBackOfficeIsTold()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var school = JobOf(session, "Southbridge School");
				var shop = JobOf(session, "Print Shop Ink");
				var notOut = session.FailureCodes.Single(c => c.Description == "Container not put out");

				// The school is started before it is completed; the shop is failed without being
				// started.
				session.StartJob(school);
				session.CompleteJob(school);
				session.FailJob(shop, notOut.Id, notOut.Description);
				// A completed job cannot be completed again. The throw leaves the log with a
				// single EndOrderLine message for the school, which is checked below.
				Assert.Throws<ArgumentException>(() => session.CompleteJob(school));
				Flush(session);

				Assert.Equal(JobStatus.Completed, school.JobStatus);
				Assert.Equal(JobStatus.Failed, shop.JobStatus);
				Assert.Equal("Failed: Container not put out", shop.Logs.Last().Message);
				var lines = printed.ToString().Split('\n');
				Assert.Contains(lines, l => l.Contains("-> 12 StartOrderMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101"));
				Assert.Contains(lines, l => l.Contains("-> 14 StartOrderLineMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101 ORDER_LINE_UNIQUE_ID=9101"));
				Assert.Single(lines, l => l.Contains("-> 15 EndOrderLineMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101 ORDER_LINE_UNIQUE_ID=9101"));
				Assert.Contains(lines, l => l.Contains("-> 13 EndOrderMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101"));
				Assert.Contains(lines, l => l.Contains("ORDER_LINE_UNIQUE_ID=9102") && l.Contains("REASON_NOT=2"));
			}
		}

		[Fact]
		public void AnOrderTheDispatcherSendsIsOfferedAndOnceAcceptedListed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				int offered = 0;
				// Counts the offers the session raises for the dispatcher's changes.
				session.JobRemoteUpdateRequested += (s, e) => offered++;

				// The session takes the back office's changes on the main thread.
				WasteOnBoard.Tests.App.MainLoopRun.Run("the new order", () =>
				{
					// the order with its start time (the line is the order's first, the order the route's fourth)
					var order = Path.GetTempFileName();
					// Copies the order document to a temp file, inserting a START_TIME attribute
					// before ORDER_NUMBER, then has the back office send it. After the Flush that
					// follows, the session holds the new job.
					File.WriteAllText(order, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "new-order.xml")).Replace("ORDER_NUMBER=", "START_TIME=\"2026-12-03T09:30:00\" ORDER_NUMBER="));
					office.Execute("send " + order);
					Flush(session);

					var library = JobOf(session, "Library Southbridge");
					Assert.Equal(1, offered);
					// Until the driver decides, the job stays PendingToAdd and counts as one
					// unread remote update.
					Assert.Equal(JobStatus.PendingToAdd, library.JobStatus);
					Assert.Equal(1, session.RemoteUpdateUnreadCount);
					Assert.Equal(OperationAction.Add, library.LastOperation.Action);
					Assert.Equal(new DateTime(2026, 12, 3, 9, 30, 0), library.ScheduledStartTime);
					Assert.Equal("4", library.SequenceDisplay);

					// Accepting the offer and committing it turns the job into an ordinary
					// not-started job. It also clears the unread count and lists the job with the
					// route's sites.
					library.LastOperation.Decision = OperationDecision.Accepted;
					session.CommitJobOperations();
					Flush(session);

					Assert.Equal(JobStatus.NotStarted, library.JobStatus);
					Assert.Equal(0, session.RemoteUpdateUnreadCount);
					Assert.Contains(session.JobSiteGroups[0].JobSites, s => s.CustName == "Library Southbridge");
				});
				// The acceptance reaches the back office as a remark on the new order's line. The
				// log is read once the main-loop run has returned.
				Assert.Contains("-> 21 RemarkMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7104 ORDER_LINE_UNIQUE_ID=9104", printed.ToString());
				Assert.Contains("REMARK_TYPE=ACCEPTED", printed.ToString());
			}
		}
	}
}
