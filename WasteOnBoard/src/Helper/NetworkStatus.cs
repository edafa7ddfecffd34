/*
 * Three reachability states: none, through a carrier data network, or through WiFi.
 */
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using WasteOnBoard.Interfaces;
using WasteOnBoard.DORBENO.Viewmodels;

namespace WasteOnBoard.Helper
{
	public enum NetworkStatus
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaWiFiNetwork
	}
}
