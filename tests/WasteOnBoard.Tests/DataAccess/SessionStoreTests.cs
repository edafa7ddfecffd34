/*
 * Tests how sessions are kept on disk and how a SessionManager recovers them at its next start.
 * Each test works in a fresh temp folder, which finally deletes. NewStore builds a manager over
 * that folder as the app does when it starts. RunningSession saves a session and flushes the saves
 * that its later changes queue. A second NewStore over the same folder then shows what survived:
 * whether a session is offered as crashed, continues under a new key, or is removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using LocalSessionDal = Dalvaria.WasteOnBoard.DataAccess.LocalFile.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class SessionStoreTests
	{
		[Fact]
		public void LocalFileSessionIsWrittenToItsFolderOnLogOff()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-session-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				var dal = new LocalSessionDal { LocalDataPath = folder };
				dal.SessionKey = "S-42";

				// Logging off writes the DAL into the folder under its DataFilename and stamps
				// LogoffTime.
				var result = dal.LogOff(false, true);

				Assert.Null(result.Error);
				Assert.True(result.Success);
				Assert.NotNull(dal.LogoffTime);
				var file = Path.Combine(folder, dal.DataFilename);
				Assert.True(File.Exists(file));
				using (var stream = File.OpenRead(file))
				{
					// The file holds the DAL itself as a BinaryFormatter stream, so reading it
					// back gives the key and the log-off time as they were written.
					var stored = (LocalSessionDal)new BinaryFormatter().Deserialize(stream);
					Assert.Equal("S-42", stored.SessionKey);
					Assert.Equal(dal.LogoffTime, stored.LogoffTime);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void SessionStatusTellsCrashedFromUnfinished()
		{
			var session = new Session(new LocalSessionDal());
			Assert.False(session.IsCrashed);
			Assert.False(session.IsUnfinished);

			session.SetStatusUnchecked(SessionStatus.Running);
			// A session left Running counts as crashed, because it never ended.
			Assert.True(session.IsCrashed);
			Assert.False(session.IsUnfinished);

			// A session whose log-off is still being retried counts as unfinished, not as crashed.
			session.SetStatusUnchecked(SessionStatus.LogOffRetrying);
			Assert.False(session.IsCrashed);
			Assert.True(session.IsUnfinished);
		}
		/// <summary>A session store over a new folder, as the app has it at its next start.</summary>
		static SessionManager NewStore(string folder)
		{
			// The constructor is not public, so Activator is asked to allow it. Each call gives a
			// separate store over the same folder.
			var store = (SessionManager)Activator.CreateInstance(typeof(SessionManager), true);
			store.LocalDataPath = folder;
			store.Load(true);
			return store;
		}

		static Session RunningSession(SessionManager store, string key)
		{
			var session = new Session(new LocalSessionDal()) { Key = key, CurrentRoute = new Route { Number = "R-12" } };
			session.Jobs.Add(new Job { RouteId = 12, CustName = "Smith", CustAddress1 = "1 High St" });
			session.Jobs.Add(new Job { RouteId = 12, CustName = "Jones", CustAddress1 = "2 High St" });
			store.SaveSession(session);
			// From here the session is saved by itself as it changes.
			session.SetStatusUnchecked(SessionStatus.Running);
			// FlushPendingSave writes the saves queued by the status change. Without it, the next
			// store could read the folder before the Running status reached it.
			store.FlushPendingSave();
			session.StartJob(session.Jobs[0]);
			// This second flush stores the first job as started.
			store.FlushPendingSave();
			return session;
		}

		[Fact]
		public void ASavedSessionComesBackWithItsRouteJobsAndStatusAndIsOfferedForRecovery()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-store-" + Guid.NewGuid().ToString("N"));
			try
			{
				var store = NewStore(folder);
				RunningSession(store, "S-1");

				// A second store over the same folder stands for the app's next start.
				var next = NewStore(folder);
				var info = Assert.Single(next.SessionInfoList.InfoItems);
				Assert.Equal("S-1", info.SessionKey);
				Assert.Equal("R-12", info.RouteNumber);
				Assert.Equal(SessionStatus.Running, info.Status);
				var restored = info.Session;
				Assert.Equal("R-12", restored.CurrentRoute.Number);
				Assert.Equal(new[] { "Smith", "Jones" }, restored.Jobs.Select(j => j.CustName));
				Assert.Equal(SessionStatus.Running, restored.Status);
				Assert.True(next.LastSessionCrashed);
				// The session offered for recovery is the very object in the info list, not a
				// second copy.
				Assert.Same(restored, next.CrashedSession);

				Assert.Equal(JobStatus.Processing, restored.Jobs[0].JobStatus);

				restored.Resume(false);
				// The restored session still obeys the job rules: its processing job can be
				// completed.
				restored.CompleteJob(restored.Jobs[0]);
				Assert.Equal(JobStatus.Completed, restored.Jobs[0].JobStatus);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// A back-office session killed during its run comes back with its started run, route and jobs; after
		/// the recovery's log-on it goes on under the new key (its old folder goes) and sends what it still held.
		/// </summary>
		[Fact]
		public void ADcsSessionKilledDuringItsRunGoesOnUnderTheRecoverysKey()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-store-" + Guid.NewGuid().ToString("N"));
			var printed = new StringWriter();
			// The using statement wraps the try, so the folder is deleted before the back office
			// is disposed.
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			try
			{
				var store = NewStore(folder);
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				store.SaveSession(session);
				session.TryStartRoute(session.Routes[0]);
				session.StartRun(12345, DateTime.Now);
				store.FlushPendingSave();
				// Disconnecting without logging off leaves the saved session Running, the way a
				// killed app would leave it.
				session.SessionDal.Disconnect();

				var next = NewStore(folder);
				var crashed = next.CrashedSession;
				Assert.True(crashed.IsRunStarted);
				Assert.Equal("PAPER-S", crashed.CurrentRoute.Number);
				Assert.Equal(new[] { "9101", "9102", "9103" }, crashed.Jobs.Select(j => j.JobNumber));
				// The route start was only held, not sent, when the session was cut off.
				Assert.DoesNotContain("22 StartRouteMessage", printed.ToString());

				// The recovery's log-on: its connection reports its state while it communicates.
				var loggedOn = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				loggedOn.LoadServerConnectionStats();
				// Waits up to 100 × 50 ms, which is 5 s, for the new connection to report its
				// first sample.
				for (int i = 0; i < 100 && loggedOn.ConnectionSampleCount == 0; i++)
					System.Threading.Thread.Sleep(50);
				Assert.True(loggedOn.ConnectionSampleCount > 0);
				loggedOn.SessionDal.Disconnect();
				crashed.Key = loggedOn.Key;
				// The crashed session takes the recovery's key before it resumes. It then sends
				// the route start and first action it had held, with odometer 12345.
				crashed.Resume(true);
				next.SaveSession(crashed);
				next.FlushPendingSave();

				Assert.Equal(3, crashed.Statistics.Jobs.ScheduledCount);
				Assert.Contains("truck 12 -> 22 StartRouteMessage ROUTE_UNIQUE_ID=5002", printed.ToString());
				Assert.Contains("truck 12 -> 108 StartFirstActionMessage ODOMETER=12345", printed.ToString());
				// After the save, only the folder named by the new key is left; the old key's
				// folder is gone.
				Assert.Equal(new[] { loggedOn.Key }, Directory.GetDirectories(folder).Select(Path.GetFileName));
				crashed.SessionDal.Disconnect();
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ALoggedOffSessionIsNotOfferedAndARemovedOneIsGone()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-store-" + Guid.NewGuid().ToString("N"));
			try
			{
				var store = NewStore(folder);
				var finished = RunningSession(store, "S-1");
				finished.SetStatusUnchecked(SessionStatus.LoggedOffSucc);
				// A session that logged off successfully stays listed but is not offered as
				// crashed.
				store.LogOff(finished);
				RunningSession(store, "S-2");

				var next = NewStore(folder);
				Assert.Equal(new[] { "S-1", "S-2" }, next.SessionInfoList.InfoItems.Select(i => i.SessionKey));
				Assert.False(next.SessionInfoList.InfoItems[0].IsCrashed);
				// S-2 was left Running, so it is the crashed session on offer.
				Assert.Equal("S-2", next.CrashedSession.Key);
				int removed = 0;
				next.SessionRemoved += (s, e) => removed++;
				next.RemoveSession(next.SessionInfoList.InfoItems[1]);
				Assert.Equal(1, removed);
				// With S-2 removed, no crashed session is left, and the SessionRemoved handler has
				// run exactly once.
				Assert.False(next.LastSessionCrashed);

				var last = NewStore(folder);
				Assert.Equal("S-1", Assert.Single(last.SessionInfoList.InfoItems).SessionKey);
				// Removing a session also deletes its folder, which is named by its key.
				Assert.False(Directory.Exists(Path.Combine(folder, "S-2")));
				Assert.Null(last.CrashedSession);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
