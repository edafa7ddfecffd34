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

        /// <summary>
        /// Opens the sled library with this scanner's delegates; a sled already attached is
        /// connected at once.
        /// </summary>
        public GrabbaScanner()
        {
            HasPhysicalScanButton = true;
            GRGrabba.SharedGrabba.Delegate = new MyGrabbaDelgate(this);
            GRGrabba.SharedGrabba.Proxcard.Delegate = new MyGRGrabbaProxcardDelegate(this);
            GRGrabba.SharedGrabba.Buttons.Delegate = new MyGRGrabbaButtonsDelegate(this);
            GRGrabba.SharedGrabba.Open();
            if (GRGrabba.SharedGrabba.Connected)
                OnScannerDeviceArrived(GRGrabba.SharedGrabba.Model);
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

            /// <summary>
            /// Pressing either side button starts a read.
            /// </summary>
            public override void ButtonsLeftDidChangeState(bool isPressed)
            {
                if (isPressed)
                    m_controler.Scan();
            }

            public override void ButtonsRightDidChangeState(bool isPressed)
            {
                if (isPressed)
                    m_controler.Scan();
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

            /// <summary>
            /// The sled was attached or taken off.
            /// </summary>
            public override void GrabbaConnectionEvent()
            {
                if (GRGrabba.SharedGrabba.Connected)
                    m_controler.OnScannerDeviceArrived(GRGrabba.SharedGrabba.Model);
                else
                    m_controler.OnScannerDeviceRemoved();
            }

            public override void GrabbaConnectionDidFailWithError(NSError error)
            {
                m_controler.OnErrorOccured("Grabba connection failed: " + error.LocalizedDescription);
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

            /// <summary>
            /// The card's serial number is the scanned code, as hex with a space between the bytes
            /// (without when RemoveSpace is set).
            /// </summary>
            public override void ProxcardDidReceiveData(NSData serialNumber, int tagType)
            {
                string code = BitConverter.ToString(serialNumber.ToArray()).Replace("-", m_controler._removeSpace ? "" : " ");
                m_controler.OnScannerDecodedData(code);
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

        private EventHandler m_deviceConnected, m_deviceDisconnected, m_scanCancelled;
        private EventHandler<ScanEventArgs> m_scanSucceed;
        private EventHandler<ScannerErrorEventArgs> m_errorOccured;

        public event EventHandler DeviceConnected 
		{
            // Handlers must be non-null for every event of this class.
            add { DebugHelper.Assert(value != null); m_deviceConnected += value; }
            remove { DebugHelper.Assert(value != null); m_deviceConnected -= value; }
		}

		public event EventHandler DeviceDisconnected 		
		{
            add { DebugHelper.Assert(value != null); m_deviceDisconnected += value; }
            remove { DebugHelper.Assert(value != null); m_deviceDisconnected -= value; }
		}

		#endregion

        #region Public Methods

        /// <summary>
        /// Triggers the card reader; the card's data comes back through the proxcard delegate.
        /// </summary>
        public void Scan()
        {
            GRGrabba.SharedGrabba.Proxcard.Trigger();
        }

        public void SimulateScan()
        {
        }

        #endregion

        #region IExternalScanner Members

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
            add { DebugHelper.Assert(value != null); m_errorOccured += value; }
            remove { DebugHelper.Assert(value != null); m_errorOccured -= value; }
        }

        #endregion

        #region Sensor status changed dispatcher

        private void OnScannerDeviceArrived(string name)
        {
            DeviceName = name;
            Connected = true;
            AppendLog("Connected " + name);
            m_deviceConnected?.Invoke(this, EventArgs.Empty);
        }

        private void OnScannerDeviceRemoved()
        {
            Connected = false;
            AppendLog("Disconnected " + DeviceName);
            m_deviceDisconnected?.Invoke(this, EventArgs.Empty);
        }

        private void OnScannerDecodedData(string data)
        {
            AppendLog("Scanned " + data);
            m_scanSucceed?.Invoke(this, new ScanEventArgs(data));
        }

        private void OnErrorOccured(string msg)
        {
            AppendLog(msg);
            m_errorOccured?.Invoke(this, new ScannerErrorEventArgs(msg));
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

        /// <summary>
        /// Closes the sled library.
        /// </summary>
        public void Dispose()
        {
            GRGrabba.SharedGrabba.Close();
            GRGrabba.SharedGrabba.Delegate = null;
            GRGrabba.SharedGrabba.Proxcard.Delegate = null;
            GRGrabba.SharedGrabba.Buttons.Delegate = null;
        }

        #endregion
    }
}
