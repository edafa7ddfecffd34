// Stand-in for Xamarin.iOS: the synchronization context that iOS gives the app's main thread. What is posted to
// it runs on the main loop; what is sent to it runs there while the sender waits.
using System.Threading;

namespace UIKit
{
	public partial class UIApplicationDelegate
	{
		/// <summary>The app delegate is made on the main thread; that thread gets the main loop's context.</summary>
		public UIApplicationDelegate()
		{
			if (SynchronizationContext.Current == null)
				SynchronizationContext.SetSynchronizationContext(new MainLoopSynchronizationContext());
		}
	}

	/// <summary>The main thread's context: Post and Send go to the main loop.</summary>
	public class MainLoopSynchronizationContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state) => UIApplication.MainLoop.Post(() => d(state));

		public override void Send(SendOrPostCallback d, object state) => UIApplication.MainLoop.Send(() => d(state));

		public override SynchronizationContext CreateCopy() => this;
	}
}
