/*
 * A static watch on network reachability, built on the platform's NetworkReachability, that
 * exposes one event for changes.
 */
using System;

using SystemConfiguration;
using CoreFoundation;

namespace Dalvaria.WasteOnBoard.Util.Network
{
	public static class Reachability
	{
		public static event EventHandler ReachabilityChanged;
		private static NetworkReachability _defaultRouteReachability;

		/// <summary>
		/// Held in a static field so the notification delegate stays referenced as long as the
		/// class.
		/// </summary>
		private static NetworkReachability.Notification fn = new NetworkReachability.Notification(OnChange);

		private static void OnChange (NetworkReachabilityFlags flags)
		{
		}
	}
}
