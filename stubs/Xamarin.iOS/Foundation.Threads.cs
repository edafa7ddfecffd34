// Stand-in for Xamarin.iOS: Foundation's threads and timers. A timer fires on the main loop: a thread-pool timer posts each
// tick there until invalidated.
using System;
using System.Threading;

namespace Foundation
{
	public partial class NSThread : NSObject
	{
		public static bool IsMain => UIKit.UIApplication.MainLoop.IsMainThread;
	}

	public partial class NSTimer : NSObject
	{
		Timer timer;

		NSTimer(TimeSpan interval, Action<NSTimer> action)
		{
			timer = new Timer(_ => UIKit.UIApplication.MainLoop.Post(() => { if (IsValid) action(this); }), null, interval, interval);
		}

		public bool IsValid => timer != null;

		/// <summary>Fires <paramref name="action"/> on the main loop every <paramref name="interval"/> until invalidated.</summary>
		public static NSTimer CreateRepeatingScheduledTimer(TimeSpan interval, Action<NSTimer> action) => new NSTimer(interval, action);

		public static NSTimer CreateRepeatingScheduledTimer(double seconds, Action<NSTimer> action) => new NSTimer(TimeSpan.FromSeconds(seconds), action);

		public void Invalidate()
		{
			timer?.Dispose();
			timer = null;
		}

		protected override void Dispose(bool disposing)
		{
			Invalidate();
			base.Dispose(disposing);
		}
	}
}
