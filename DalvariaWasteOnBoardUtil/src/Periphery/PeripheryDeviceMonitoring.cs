namespace Dalvaria.WasteOnBoard.Util.Periphery
{
    /// <summary>
    /// Device that connects and disconnects and reports its status.
    /// </summary>
    public interface IPeripheryDevice
    {
        PeripheryDeviceStatus Status
        {
            get;
        }

        void Connect();
        void Disconnect();
    }

    public enum PeripheryDeviceStatus
    {
        Connecting,
        Connected,
        Disconnecting,
        Disconnected,
        ErrorOccured
    }
}
