using System;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
    /// <summary>
    /// Common contract for camera and hardware scanners; Dispose releases the device.
    /// </summary>
    public interface IExternalScanner : IDisposable
    {
        #region Public Properties

        string DeviceName { get; }
        bool Connected { get; }
        bool HasPhysicalScanButton { get; }

        #endregion

        #region Public Methods

        void Scan();
        /// <summary>
        /// Produces a scan without a real read, for testing.
        /// </summary>
        void SimulateScan();

        #endregion
    }
}
