// Stand-in for Xamarin.iOS: CoreFoundation's run loop and dispatch queues; the main queue is the stand-in's main loop.
using System;

namespace CoreFoundation
{
	public partial class CFRunLoop
	{
		public static CFRunLoop Current { get; } = new CFRunLoop();
		public static CFRunLoop Main { get; } = new CFRunLoop();
	}

	/// <summary>Dispatch queues: the main queue is the main loop, others the thread pool.</summary>
	public partial class DispatchQueue
	{
		readonly bool isMain;
		DispatchQueue(bool isMain) { this.isMain = isMain; }
		public static DispatchQueue MainQueue { get; } = new DispatchQueue(true);
		public void DispatchAsync(Action action)
		{
			if (isMain) UIKit.UIApplication.MainLoop.Post(action);
			else System.Threading.ThreadPool.QueueUserWorkItem(_ => action());
		}
	}
}
