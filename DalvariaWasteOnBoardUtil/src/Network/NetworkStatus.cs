namespace Dalvaria.WasteOnBoard.Util.Network
{
    /// <summary>
    /// How the network can be reached.
    /// </summary>
    public enum NetworkStatus
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    /// <summary>
    /// States of a background task, including the Cancelling step before Cancelled.
    /// </summary>
    public enum TaskStatus
    {
        Pending,
        Running,
        Paused,
        Cancelling,
        Cancelled,
        Finished
    }
}
