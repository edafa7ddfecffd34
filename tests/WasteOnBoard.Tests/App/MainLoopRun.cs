using System;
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
	}
}
