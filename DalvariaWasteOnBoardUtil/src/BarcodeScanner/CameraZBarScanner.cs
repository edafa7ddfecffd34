using System;
using System.Diagnostics;
using MyZBar;
using UIKit;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
    /// <summary>
    /// Scanner that uses the device camera through ZBar instead of external hardware.
    /// </summary>
    public class CameraZBarScanner : IExternalScanner
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UIViewController _viewController;

        /// <summary>
        /// ZBar scanner instance used for camera scans.
        /// </summary>
        private MyZBarCodeScanner m_scanner; 

        #endregion

        #region Constants

        /// <summary>
        /// Tag passed with log entries written by this class.
        /// </summary>
        private static readonly string LogSource = "CameraZbarScanner";

        #endregion

        #region Constructor

        public CameraZBarScanner()
        {
            m_scanner = new MyZBarCodeScanner();
            m_scanner.ScanSucc += HandleBarCodeScanSucc;
            m_scanner.Cancelled += HandleDeviceEvent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; the controller used to present the camera scanner.
        /// </summary>
        public UIViewController ViewController
        {
            set { _viewController = value; }
        }

        #endregion

        #region Peripheral device event handlers

        /// <summary>
        /// The reader was closed without a code.
        /// </summary>
        private void HandleDeviceEvent(object sender, EventArgs args)
        {
            m_scanCancelled?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Barcode processing

        /// <summary>
        /// Handles a successful decode coming from the ZBar scanner.
        /// </summary>
        private void HandleBarCodeScanSucc(object sender2, MyZBarCodeScannerScanSuccEventArgs args)
        {
            Logger.Debug(LogSource, "Scanned " + args.Text);
            m_scanSucceed?.Invoke(this, new ScanEventArgs(args.Text));
        }

        private EventHandler<ScanEventArgs> m_scanSucceed;
        private EventHandler m_scanCancelled;

        #endregion

        #region IExternalScanner Members

        public event EventHandler DeviceConnected
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        public event EventHandler DeviceDisconnected
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        public event EventHandler<ScanEventArgs> ScanSucceed
        {
            add { DebugHelper.Assert(value != null); m_scanSucceed += value; }
            remove { DebugHelper.Assert(value != null); m_scanSucceed -= value; }
        }

        public event EventHandler ScanCancelled
        {
            add { DebugHelper.Assert(value != null); m_scanCancelled += value; }
            remove { DebugHelper.Assert(value != null); m_scanCancelled -= value; }
        }

        public event EventHandler<ScannerErrorEventArgs> ErrorOccured
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        /// <summary>
        /// Shows the camera reader over the view controller.
        /// </summary>
        public void Scan()
        {
            m_scanner.Controller = _viewController;
            m_scanner.ShowScanner();
        }

        public void SimulateScan()
        {
        }

        /// <summary>
        /// Fixed name, since the camera is not a detachable device.
        /// </summary>
        public string DeviceName
        {
            get { return "Camera"; }
        }

        public bool Connected
        {
            // Always reports connected; the camera is built in.
            get { return true; }
        }

        public bool HasPhysicalScanButton
        {
            // Always false: scans are started from the UI, not from a hardware button.
            get { return false; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            m_scanner.ScanSucc -= HandleBarCodeScanSucc;
            m_scanner.Cancelled -= HandleDeviceEvent;
            m_scanner.Dispose();
        }

        #endregion
    }
}
