/*
 * Static holder for three network reachability objects, a host name and a ReachabilityChanged
 * event whose add and remove accessors have empty bodies.
 */
using System;
using System.Net.Sockets;

using SystemConfiguration;

namespace WasteOnBoard.Helper
{
	public static class Reachability
	{
		#region Notifications

		private static NetworkReachability adHocWiFiNetworkReachability;
		private static NetworkReachability defaultRouteReachability;
		private static NetworkReachability remoteHostReachability;

		/// <summary>
		/// Public mutable static field that stays null until a caller assigns it.
		/// </summary>
		public static string HostName = null;
		public static event EventHandler ReachabilityChanged
		{
			add {
			}
			remove {
			}
		}

		private static void OnChange(NetworkReachabilityFlags flags)
		{
		}

		#endregion
	}
}
