/*
 * Tests of AutoRetryOperation, driven through its DoWork, Finished, Stopped, BeforeNextRetry and
 * MaxAttemptExceeded events. Each test first installs a SynchronizationContext, starts the
 * operation, then blocks on a ManualResetEventSlim that a handler sets, with a 60-second timeout.
 * The tests check which results lead to a retry, which states each subscriber is told, and how
 * many times.
 */
using System.Collections.Generic;
using System.Threading;
using Dalvaria.WasteOnBoard.Util;
using Xunit;

namespace WasteOnBoard.Tests.Util
{
	public class AutoRetryOperationTests
	{
		[Fact]
		public void RunsTheOperationAndRetriesItAfterAFailure()
		{
			// The base SynchronizationContext posts callbacks to the thread pool, so the handlers
			// run off the test thread and report back through the reset event.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			int calls = 0;
			var finished = new ManualResetEventSlim();
			AutoRetryOperation.OperationState state = AutoRetryOperation.OperationState.Running;
			var retry = new AutoRetryOperation("test");
			retry.DoWork += (param, args) => {
				calls++;
				args.ResultTag = calls;
				// The first call fails and asks to retry later; the second call succeeds, so a
				// finish is expected after exactly two calls.
				args.Result = calls == 1 ? AutoRetryOperation.OperationResult.FailedAndRetryLater : AutoRetryOperation.OperationResult.Succ;
			};
			// Answering the pre-retry notification with RetryNow keeps the test from depending on
			// the retry delay.
			retry.BeforeNextRetry += (sender, args) => retry.RetryNow();
			retry.Finished += (sender, args) => { state = args.State; finished.Set(); };

			retry.Start();

			Assert.True(finished.Wait(60000));
			Assert.Equal(2, calls);
			Assert.Equal(AutoRetryOperation.OperationState.Finished, state);
		}

		/// <summary>
		/// The log-on's Finished handler cancels the retry after a success; it is not told again (as cancelled),
		/// however soon the main thread runs it.
		/// </summary>
		[Fact]
		public void AFinishedHandlerThatCancelsTheOperationIsToldOnce()
		{
			// RunAtOnceContext runs each posted callback inline on the posting thread, so Cancel
			// is called from inside the Finished notification itself.
			SynchronizationContext.SetSynchronizationContext(new RunAtOnceContext());
			var states = new List<AutoRetryOperation.OperationState>();
			var finished = new ManualResetEventSlim();
			var retry = new AutoRetryOperation("test");
			retry.DoWork += (param, args) => args.Result = AutoRetryOperation.OperationResult.Succ;
			retry.Finished += (sender, args) => { lock (states) states.Add(args.State); retry.Cancel(); finished.Set(); };

			retry.Start();

			Assert.True(finished.Wait(60000));
			// The pause gives a second, late notification time to arrive before the test asserts
			// there was only one.
			Thread.Sleep(200);
			lock (states) Assert.Equal(AutoRetryOperation.OperationState.Finished, Assert.Single(states));
		}

		sealed class RunAtOnceContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => d(state);
		}

		[Fact]
		public void AnImmediateRetryRunsBeforeTheOperationFinishes()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			int calls = 0;
			var states = new List<AutoRetryOperation.OperationState>();
			var finished = new ManualResetEventSlim();
			var stopped = new ManualResetEventSlim();
			var retry = new AutoRetryOperation(param => {
				if (++calls == 1)
					return AutoRetryOperation.OperationResult.FailedAndRetryImmediatly;
				// If Stopped were raised while this call waits, it would be released early and the
				// list would hold a Stopped state; the assert below allows only Finished.
				stopped.Wait(1000); // the retry still runs if the operation is told stopped meanwhile
				return AutoRetryOperation.OperationResult.Succ;
			}, null, false);
			retry.Stopped += (sender, args) => { states.Add(args.State); stopped.Set(); };
			retry.Finished += (sender, args) => { states.Add(args.State); finished.Set(); };

			retry.Start();

			Assert.True(finished.Wait(60000));
			Assert.Equal(2, calls);
			Assert.Equal(AutoRetryOperation.OperationState.Finished, Assert.Single(states));
		}

		[Fact]
		public void AnOperationThatThrowsEndsAndTellsItsSubscribers()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var states = new List<AutoRetryOperation.OperationState>();
			var finished = new ManualResetEventSlim();
			var retry = new AutoRetryOperation(param => { throw new System.IO.IOException("no network"); }, null, false);
			retry.Stopped += (sender, args) => states.Add(args.State);
			retry.Finished += (sender, args) => { states.Add(args.State); finished.Set(); };

			retry.Start();

			Assert.True(finished.Wait(60000));
			// An exception ends the operation without a retry, and both Stopped and Finished
			// report RetryFinished.
			Assert.Equal(new List<AutoRetryOperation.OperationState> { AutoRetryOperation.OperationState.RetryFinished, AutoRetryOperation.OperationState.RetryFinished }, states);
			Assert.Equal(AutoRetryOperation.State.Finished, retry.CurrState);
		}

		[Fact]
		public void StopsAfterTheMaximalAttempts()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			int calls = 0;
			var exceeded = new ManualResetEventSlim();
			var retry = new AutoRetryOperation(param => { calls++; return AutoRetryOperation.OperationResult.FailedAndRetryLater; }, null, false);
			// With MaxAttempt at 2, the second failed call triggers MaxAttemptExceeded, so exactly
			// two calls are counted.
			retry.MaxAttempt = 2;
			retry.BeforeNextRetry += (sender, args) => retry.RetryNow();
			retry.MaxAttemptExceeded += (sender, args) => exceeded.Set();

			retry.Start();

			Assert.True(exceeded.Wait(60000));
			Assert.Equal(2, calls);
		}
	}
}
