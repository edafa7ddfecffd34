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
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			int calls = 0;
			var finished = new ManualResetEventSlim();
			AutoRetryOperation.OperationState state = AutoRetryOperation.OperationState.Running;
			var retry = new AutoRetryOperation("test");
			retry.DoWork += (param, args) => {
				calls++;
				args.ResultTag = calls;
				args.Result = calls == 1 ? AutoRetryOperation.OperationResult.FailedAndRetryLater : AutoRetryOperation.OperationResult.Succ;
			};
			retry.BeforeNextRetry += (sender, args) => retry.RetryNow();
			retry.Finished += (sender, args) => { state = args.State; finished.Set(); };

			retry.Start();

			Assert.True(finished.Wait(60000));
			Assert.Equal(2, calls);
			Assert.Equal(AutoRetryOperation.OperationState.Finished, state);
		}

		[Fact]
		public void StopsAfterTheMaximalAttempts()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			int calls = 0;
			var exceeded = new ManualResetEventSlim();
			var retry = new AutoRetryOperation(param => { calls++; return AutoRetryOperation.OperationResult.FailedAndRetryLater; }, null, false);
			retry.MaxAttempt = 2;
			retry.BeforeNextRetry += (sender, args) => retry.RetryNow();
			retry.MaxAttemptExceeded += (sender, args) => exceeded.Set();

			retry.Start();

			Assert.True(exceeded.Wait(60000));
			Assert.Equal(2, calls);
		}
	}
}
