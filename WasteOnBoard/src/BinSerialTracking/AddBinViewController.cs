/*
 * Lets the user enter one bin serial number, typed or read by a barcode scan, and reports it
 * through SerialNumberAdded when Add is tapped. SerialNumber prefills the field when the view
 * loads and takes each scanned text. The Scan button subscribes HandleBarCodeScanSucc and lays the
 * scanner's view over this one; a successful read fills the field, unsubscribes the handler and
 * removes that view again. Every scanner step returns early while m_scanner is null. Enabled,
 * ToggleScanner and UpdateViews tie the scanner's state and the Add button to the controller's
 * state.
 */
using System;
using System.Diagnostics;
using Foundation;
using UIKit;

using MyScanApiHelperBinding;
using MyZBar;

namespace WasteOnBoard.BinSerialTracking
{
	[Register ("AddBinViewController")]
    public class AddBinViewController : UIViewController
    {
		/// <summary>
		/// Scan helper queried only by OnScannerDecodedData, for whether it is scanning and whether
		/// beeps are on.
		/// </summary>
		MyScanApiHelperBinding.MyScanApiHelper m_scanHelper;
		public UIViewController TheViewController;
		static string LogSource = null;
		bool m_enabled;
		/// <summary>
		/// ZBar scanner whose view is laid over this one while a scan runs; each method that uses
		/// it first checks it for null.
		/// </summary>
		MyZBarCodeScanner m_scanner;
		static bool s_audioInited = false;
		/// <summary>
		/// Set before the view loads to prefill the field; after a scan it holds the scanned text.
		/// </summary>
		public string SerialNumber;

        public AddBinViewController() : base ()
        {
        }

		public override void DidReceiveMemoryWarning ()
		{
			Tool.EntryPoint ();
		}

		public override void ViewDidLoad ()
		{
			Tool.EntryPoint ();
			txtSerialNum.Text = SerialNumber;
			// Starts enabled, so ToggleScanner in ViewDidAppear subscribes the scan handler and
			// shows the scanner view when a scanner exists.
			m_enabled = true;
			btnScan.TouchUpInside += HandleBtnScanTouchUpInside;
			btnAdd.TouchUpInside += HandleBtnAddTouchUpInside;

		}
		public override void ViewDidAppear (bool animated)
		{
			Tool.EntryPoint ();
			ToggleScanner ();
		}

		public override void ViewDidDisappear (bool animated)
		{
			Tool.EntryPoint ();
			UpdateViews ();
		}

		void OnScannerDeviceArrived(object sender, MyScanApiHelperDeviceArrivedEventArgs args)
		{
			if(m_scanner != null)
			{
				UpdateViews();
			}
		}

		void OnScannerDeviceRemoved(object sender, EventArgs args)
		{
			if(m_scanner != null)
			{
				UpdateViews();
			}
		}

		void OnScannerDecodedData(object sender, MyScanApiHelperDecodedDataEventArgs args)
		{

			// Decoded data is ignored unless the helper reports a scan in progress; beyond that
			// check the data only triggers a beep.
			if(!m_scanHelper.IsScanning())
				return;
			// Play beep sound as scaned
			if(m_scanHelper.IsBeepEnabled())
				PlayBeepSound();
		}
		void AppendLog(string log)
		{
			// Each call adds the text on a new line after what the field already holds.
			txtSerialNum.Text = txtSerialNum.Text + "\n" + log;
		}
		public bool Enabled
        {
            // Get Method
            get
            {
                return m_enabled;
            }

            // Set Method
            set
            {
				Debug.WriteLine (this, "set Enabled");
                m_enabled = value;

                // UpdateViews turns the Add button on whichever value was set.
                UpdateViews();
            }

        }
		void HandleBtnScanTouchUpInside (object sender, EventArgs e)
		{
			Tool.EntryPoint ();
			// Without a scanner the tap is only logged.
			if (m_scanner == null) {
				Debug.WriteLine (this, "m_scanner == null");
				return;
			}

			// The handler is subscribed before the view is shown so the first read reaches it.
			m_scanner.ScanSucc += HandleBarCodeScanSucc;
			this.View.Add (this.m_scanner.View);

			this.View.AddSubview (this.m_scanner.View);

		}

		void PlayBeepSound()
		{
			Tool.EntryPoint ();
			PlayBeepSound obj = new PlayBeepSound();
			obj.PlayScanSound();
		}

		void HandleBarCodeScanSucc (object sender2, MyZBarCodeScannerScanSuccEventArgs args)
		{
			Tool.EntryPoint ();
			// When the code reader found QR code or bar code

			Debug.WriteLine (this, args.Text);

			// Field and property both take the read text, so code reading SerialNumber after
			// SerialNumberAdded sees the scan.
			txtSerialNum.Text = SerialNumber = args.Text;
			Enabled = true;
			// Unsubscribing and removing the view end this scan; the next Scan tap subscribes and
			// shows it again.
			m_scanner.ScanSucc -= HandleBarCodeScanSucc;
			m_scanner.View.RemoveFromSuperview ();
		}
		void HandleBtnAddTouchUpInside (object sender, EventArgs e)
		{
			Tool.EntryPoint ();

			// Enabled goes false before the event is raised, so handlers already see the
			// controller disabled.
			Enabled = false;
			OnSerialNumberAdded ();

		}
        
        public override void ViewDidUnload()
        {
            // Release any retained subviews of the main view.
            base.ViewDidUnload();
			Tool.EntryPoint ();
            ReleaseDesignerOutlets();
        }
        
        #region Public events

        public event EventHandler SerialNumberAdded;

        void OnSerialNumberAdded()
        {
			Tool.EntryPoint ();
            // With no subscriber the Add tap has no further effect.
            if (SerialNumberAdded != null)
            {

                SerialNumberAdded(this, EventArgs.Empty);
            }
        }
        void UpdateViews()
        {
			Tool.EntryPoint ();
            btnAdd.Enabled = true;
        }
		void ToggleScanner()
		{
			Tool.EntryPoint ();
			if(m_scanner == null)
				return;

			// The scan handler is attached only while Enabled; otherwise the scanner is disabled
			// and its view hidden.
			if(Enabled)
				m_scanner.ScanSucc += HandleBarCodeScanSucc;
			else
				m_scanner.ScanSucc -= HandleBarCodeScanSucc;
			
			m_scanner.Enabled = Enabled;
			m_scanner.View.Hidden = !Enabled;
		}
        #endregion

		[Outlet]
		UITextField txtSerialNum { get; set; }

		[Outlet]
		UIButton btnAdd { get; set; }

		[Outlet]
		UIButton btnScan { get; set; }

		[Outlet]
		UIButton btnExtScannerStatus { get; set; }

		void ReleaseDesignerOutlets ()
		{
			// Each outlet is disposed and set to null so later code sees it as gone.
			if (txtSerialNum != null) {
				txtSerialNum.Dispose ();
				txtSerialNum = null;
			}

			if (btnAdd != null) {
				btnAdd.Dispose ();
				btnAdd = null;
			}

			if (btnScan != null) {
				btnScan.Dispose ();
				btnScan = null;
			}

			if (btnExtScannerStatus != null) {
				btnExtScannerStatus.Dispose ();
				btnExtScannerStatus = null;
			}
		}
	}
}
