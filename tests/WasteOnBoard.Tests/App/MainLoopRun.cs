using System;
using System.Diagnostics;
using System.Threading;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// Runs a test's body on a thread that runs the main loop, for screens that update through
	/// InvokeOnMainThread, and fails the test with what the body threw.
	/// </summary>
	static class MainLoopRun
	{
		public static void Run(string what, Action body)
		{
			Exception error = null;
			var loop = new CancellationTokenSource();
			UIApplication.MainLoop.Post(() => {
				try {
					SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
					body();
				} catch (Exception ex) {
					error = ex;
				} finally {
					loop.Cancel();
				}
			});
			var thread = new Thread(() => UIApplication.MainLoop.Run(loop.Token));
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(60)));
			if (error != null)
				throw new Exception(what + " failed", error);
		}

		/// <summary>A thread that runs the main loop, once it runs it (what was posted before runs first).</summary>
		public static Thread Start()
		{
			var running = new ManualResetEventSlim();
			var loop = new Thread(() => {
				UIApplication.MainLoop.Post(running.Set);
				UIApplication.MainLoop.Run();
			});
			loop.Start();
			running.Wait();
			return loop;
		}

		/// <summary>The main loop run until what is waited for came (at most 10 s), then stopped after what was posted.</summary>
		public static void Until(Func<bool> done)
		{
			var loop = Start();
			for (var time = Stopwatch.StartNew(); !done() && time.ElapsedMilliseconds < 10000;)
				Thread.Sleep(10);
			UIApplication.MainLoop.Post(UIApplication.MainLoop.Stop);
			Assert.True(loop.Join(5000));
		}
	}
}
