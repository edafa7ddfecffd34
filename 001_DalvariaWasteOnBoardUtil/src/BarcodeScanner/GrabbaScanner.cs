using System;
using System.Diagnostics;
using GrabbaBinding;
using Foundation;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
    /// <summary>
    /// Scanner that uses a Grabba attachment for barcodes, proximity cards and hardware buttons.
    /// </summary>
    public class GrabbaScanner : IExternalScanner
    {
        #region Constants

        /// <summary>
        /// Tag passed with log entries written by this class.
        /// </summary>
        private static readonly string LogSource = "GrabbaScanner";

        #endregion

        #region Fields

        /// <summary>
        /// Fields are hidden from the debugger view; the public properties below expose them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _removeSpace;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _machineName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isConnected; 

        #endregion

        #region Properties

        /// <summary>
        /// Write-only switch for handling spaces in scanned data.
        /// </summary>
        public bool RemoveSpace
		{
			set { _removeSpace = value;}
		}

        #endregion

        #region Constructor

        public GrabbaScanner()
        {
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Receives left and right button state changes from the Grabba and holds the owning
        /// scanner.
        /// </summary>
        private class MyGRGrabbaButtonsDelegate : GRGrabbaButtonsDelegate
        {
            private readonly GrabbaScanner m_controler;

            public MyGRGrabbaButtonsDelegate(GrabbaScanner controller)
            {
                // A scanner instance is required; every delegate calls back into it.
                DebugHelper.Assert(controller != null);
                m_controler = controller;
            }

            public override void ButtonsLeftDidChangeState(bool isPressed)
            {
            }

            public override void ButtonsRightDidChangeState(bool isPressed)
            {
            }
        }

        /// <summary>
        /// Receives connection and connection-failure events from the Grabba.
        /// </summary>
        private class MyGrabbaDelgate : GRGrabbaDelegate
        {
            private readonly GrabbaScanner m_controler;

            public MyGrabbaDelgate(GrabbaScanner controller)
            {
                DebugHelper.Assert(controller != null);
                m_controler = controller;
            }

            public override void GrabbaConnectionEvent()
            {
            }

            public override void GrabbaConnectionDidFailWithError(NSError error)
            {
            }
        }

        /// <summary>
        /// Receives proximity card reads and trigger outcomes.
        /// </summary>
        private class MyGRGrabbaProxcardDelegate : GRGrabbaProxcardDelegate
        {
            private readonly GrabbaScanner m_controler;

            public MyGRGrabbaProxcardDelegate(GrabbaScanner controller)
            {
                DebugHelper.Assert(controller != null);
                m_controler = controller;
            }

            public override void ProxcardDidReceiveData(NSData serialNumber, int tagType)
            {
            }

            public override void ProxcardDidTrigger()
            {
                // A successful trigger is logged as one beep.
                m_controler.AppendLog("1 beep sounds on the Grabba");
            }

            public override void ProxcardDidFailTriggerWithError(NSError error)
            {
                // A failed trigger is logged as three beeps, so the log shows what the driver
                // heard.
                m_controler.AppendLog("3 beeps sound on the Grabba");
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Private setter: only this class records the connected device name.
        /// </summary>
        public string DeviceName {
		    get { return _machineName; }
		    private set { _machineName = value; }
		}

        /// <summary>
        /// Private setter: only this class changes the connection state.
        /// </summary>
        public bool Connected
		{
		    get { return _isConnected; }
		    private set { _isConnected = value; }
		}

        public bool HasPhysicalScanButton
        {
            get; private set;
        }

        #endregion

        #region Public Events

        public event EventHandler DeviceConnected 
		{
            // Handlers must be non-null for every event of this class.
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
		}

		public event EventHandler DeviceDisconnected 		
		{
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
		}

		#endregion

        #region Public Methods

        public void Scan()
        {
        }

        public void SimulateScan()
        {
        }

        #endregion

        #region IExternalScanner Members

        public event EventHandler<ScanEventArgs> ScanSucceed
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        public event EventHandler ScanCancelled
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        public event EventHandler<ScannerErrorEventArgs> ErrorOccured
        {
            add { DebugHelper.Assert(value != null); }
            remove { DebugHelper.Assert(value != null); }
        }

        #endregion

        #region Sensor status changed dispatcher

        private void OnScannerDeviceArrived(string name)
        {
        }

        private void OnScannerDeviceRemoved()
        {
        }

        private void OnScannerDecodedData(string data)
        {
        }

        private void OnErrorOccured(string msg)
        {
        }

        #endregion

        #region Logging

        /// <summary>
        /// Writes at debug level, the finest, through the shared log.
        /// </summary>
        private void AppendLog(string log)
        {
		    Logger.Debug(LogSource, log);
		}

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
