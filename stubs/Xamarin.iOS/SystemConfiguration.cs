// Stand-in for Xamarin.iOS: SystemConfiguration's network reachability.
using System;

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

		public NetworkReachability(string host) { Host = host; }
		public NetworkReachability(System.Net.IPAddress address) { Host = address.ToString(); }

		public string Host { get; }

		/// <summary>
		/// Ignores Host, unlike iOS, which checks that host; the flags only show whether any
		/// network interface is up.
		/// </summary>
		public bool TryGetFlags(out NetworkReachabilityFlags flags)
		{
			flags = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
				? NetworkReachabilityFlags.Reachable | NetworkReachabilityFlags.IsDirect : 0;
			return true;
		}

		public bool Schedule() => true;
		public bool Schedule(CoreFoundation.CFRunLoop runLoop, string mode) => true;
		public void Dispose() { }
	}
}
