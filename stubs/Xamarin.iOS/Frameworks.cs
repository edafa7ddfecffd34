// Stand-in for Xamarin.iOS: CoreAnimation layers, SystemConfiguration reachability, CoreFoundation dispatch and
// AVFoundation's audio session, as the project calls them. Nothing is drawn or played.
using System;
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
	/// <summary>A view's layer: keeps what is set.</summary>
	public partial class CALayer : NSObject
	{
		public nfloat CornerRadius { get; set; }
		public nfloat BorderWidth { get; set; }
		public CGColor BorderColor { get; set; }
		public CGColor BackgroundColor { get; set; }
		public bool MasksToBounds { get; set; }
		public CGRect Frame { get; set; }
	}
}

namespace UIKit
{
	public partial class UIView
	{
		CoreAnimation.CALayer layer;
		public CoreAnimation.CALayer Layer => layer ?? (layer = new CoreAnimation.CALayer());
	}
}

namespace SystemConfiguration
{
	[Flags]
	public enum NetworkReachabilityFlags
	{
		TransientConnection = 1 << 0, Reachable = 1 << 1, ConnectionRequired = 1 << 2,
		ConnectionOnTraffic = 1 << 3, InterventionRequired = 1 << 4, ConnectionOnDemand = 1 << 5,
		IsLocalAddress = 1 << 16, IsDirect = 1 << 17, IsWWAN = 1 << 18,
	}

	/// <summary>Reachability of a host: the machine's network interfaces tell whether any network is up.</summary>
	public partial class NetworkReachability : IDisposable
	{
		public delegate void Notification(NetworkReachabilityFlags flags);

		Notification notification;

		public NetworkReachability(string host) { Host = host; }
		public NetworkReachability(System.Net.IPAddress address) { Host = address.ToString(); }

		public string Host { get; }

		public bool TryGetFlags(out NetworkReachabilityFlags flags)
		{
			flags = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
				? NetworkReachabilityFlags.Reachable | NetworkReachabilityFlags.IsDirect : 0;
			return true;
		}

		public bool SetNotification(Notification callback) { notification = callback; return true; }

		/// <summary>Tells the notification the current flags, as a network change would.</summary>
		public void Notify() { if (TryGetFlags(out var f)) notification?.Invoke(f); }

		public bool Schedule() => true;
		public bool Schedule(CoreFoundation.CFRunLoop runLoop, string mode) => true;
		public void Dispose() { }
	}
}

namespace CoreFoundation
{
	public partial class CFRunLoop
	{
		public static CFRunLoop Current { get; } = new CFRunLoop();
		public static CFRunLoop Main { get; } = new CFRunLoop();
		public static string ModeDefault => "kCFRunLoopDefaultMode";
	}

	/// <summary>Dispatch queues: the main queue is the main loop, others the thread pool.</summary>
	public partial class DispatchQueue
	{
		readonly bool isMain;
		DispatchQueue(bool isMain) { this.isMain = isMain; }
		public static DispatchQueue MainQueue { get; } = new DispatchQueue(true);
		public static DispatchQueue DefaultGlobalQueue { get; } = new DispatchQueue(false);
		public void DispatchAsync(Action action)
		{
			if (isMain) UIKit.UIApplication.MainLoop.Post(action);
			else System.Threading.ThreadPool.QueueUserWorkItem(_ => action());
		}
		public void DispatchSync(Action action)
		{
			if (isMain) UIKit.UIApplication.MainLoop.Send(action);
			else action();
		}
	}
}

namespace AVFoundation
{
	/// <summary>The app's audio session: keeps its category and active state.</summary>
	public partial class AVAudioSession : NSObject
	{
		static readonly AVAudioSession shared = new AVAudioSession();
		public static AVAudioSession SharedInstance() => shared;
		public string Category { get; private set; }
		public bool Active { get; private set; }
		public NSError SetCategory(string category) { Category = category; return null; }
		public NSError SetActive(bool active) { Active = active; return null; }
	}
}
