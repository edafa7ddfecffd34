/*
 * Two view controllers for bin tracking: one only paints its view in the standard background
 * colour, and the other edits a single bin serial number as a card item. The serial number can be
 * typed by hand or filled by a shared external barcode scanner helper. The controller subscribes
 * to the helper's error, connect, disconnect and scan events while it is visible and unsubscribes
 * when it disappears, with m_scannerInited tracking whether it is subscribed. Scanner state drives
 * a status label, a dot image and gray mode, which blocks typing in the serial field. A scan
 * writes the barcode into the field and raises SaveMe, the same event as the save button.
 */
using System;
using System.Drawing;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Foundation;
using UIKit;

namespace WasteOnBoard.JobDetail.SimpleBinTracking
{
	[Register ("SimpleBinTrackingController")]
	public class SimpleBinTrackingController : UIViewController
	{		
		#region Constructors

		public SimpleBinTrackingController ()
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
			
			// Release any cached data, images, etc that aren't in use.
		}

		#endregion

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();
			// This is all the setup this controller does; it has no outlets to release.
			View.BackgroundColor = Util.MyUIUtil.StandardViewBackgroundcolor;

		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
	
    [Register ("BinSerialNumController")]
    public partial class BinSerialNumController : UIViewController, ICardItem
    {
        static readonly string LogSource = null;

        public BinSerialNumController()
        {
        }

        #region Fields

        // Index of this controller (row number, etc)
        int m_index;

        // The original number of this controller when first created
        string m_orinum;

        // Whether the current status is editing or not
        bool m_isEditing;

        // On gray mode
        bool m_grayMode;

        // Scanner Helper (the Socket Mobile scanner over its binding)
        Dalvaria.WasteOnBoard.Util.BarcodeScanner.SocketMobileScanner m_scanHelper;
        /// <summary>
        /// True while this controller's handlers are attached to m_scanHelper; InitExternalScanner
        /// sets it and ReleaseExternalScanner clears it.
        /// </summary>
        bool m_scannerInited;

        #endregion

        #region Constructors

        public override void DidReceiveMemoryWarning ()
        {
            base.DidReceiveMemoryWarning ();
        }

        #endregion

        #region UI Widgets

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            // The label shows the index as it is when the view loads; setting Index later does not
            // change the label.
            labIndex.Text = m_index.ToString();
            // Each state of both buttons gets an image of the button's own background colour, so
            // the colour stays the same when the button is disabled, highlighted or selected.
            btnDelete.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnDelete.BackgroundColor),UIControlState.Normal);
            btnDelete.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnDelete.BackgroundColor),UIControlState.Disabled);
            btnDelete.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnDelete.BackgroundColor),UIControlState.Highlighted);
            btnDelete.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnDelete.BackgroundColor),UIControlState.Selected);
            
            btnSave.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnSave.BackgroundColor),UIControlState.Normal);
            btnSave.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnSave.BackgroundColor),UIControlState.Disabled);
            btnSave.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnSave.BackgroundColor),UIControlState.Highlighted);
            btnSave.SetBackgroundImage(Util.MyUIUtil.ImageFromColor(btnSave.BackgroundColor),UIControlState.Selected);
            
            // External Barcode Scanner related
            m_scannerInited = false;
            // m_scannerInited is reset just before this call, so each loaded view subscribes to
            // the shared scanner helper again.
            InitExternalScanner ();
            
            // default
            IsEditing = true;
            // Enabled writes to the button outlets, so it is set here, after the view has loaded
            // them.
            Enabled = true;

            // While the scanner is not connected (gray mode) the field cannot be edited by hand.
            txtSerialNum.ShouldBeginEditing = delegate (UITextField textField) { 
                if (m_grayMode)
                {
                    // no editing if no scanner
                    return false;
                }
                
                return true;
            };

        }

        [Action ("OnScanClicked:")]
        void OnScanClicked (NSObject sender)
        {
            // m_scanHelper is set by InitExternalScanner during ViewDidLoad, so it is in place
            // before the scan button can be pressed.
            try {        
                // Any exception is shown in the scanner status instead of being thrown.
                m_scanHelper.Scan ();
            } catch (AccessViolationException ) {
                // For this exception type the label shows the type name rather than the
                // exception's message.
                UpdateScannerErrorStatus ("AccessViolationException");
            } catch (Exception ex) {
                UpdateScannerErrorStatus (ex.Message);
            }
        }
        
        public int Index
        {
            set { 
                // Stores the index and also keeps its text form as the original number, e.g. 3
                // gives "3".
                m_orinum = (m_index = value).ToString ();
            }
        }
        
        public string SerialNum
        {
            set {
                // Writes straight to the text field, so it only works once the view is loaded, and
                // it raises no save.
                txtSerialNum.Text = value;                
            }
        }

        #endregion

        #region Events to controller

        /// <summary>
        /// Both are raised with this controller as sender.
        /// </summary>
        public event EventHandler SaveMe;
        public event EventHandler DeleteMe;

        #endregion

        [Action ("OnSaveClicked:")]
        void OnSaveClicked (NSObject sender)
        {
            // SaveMe and DeleteMe are raised without a null check, so the owner must subscribe
            // before the buttons can be pressed.
            SaveMe (this, EventArgs.Empty);
        }

        [Action ("OnDeleteClicked:")]
        void OnDeleteClicked (NSObject sender)
        {
            DeleteMe (this, EventArgs.Empty);
        }
        
        public bool IsEditing
        {
            set { 
                m_isEditing = value;
            }
        }
        
        public bool Enabled
        {
            set { 
                // Both buttons follow the same flag; the text field and the scan button are not
                // affected.
                btnDelete.Enabled = value;
                btnSave.Enabled = value;
            }
        }
        
        #region External Barcode Scanner related -------------------------------------
        
        void InitExternalScanner ()
        {        
            // The helper is a shared instance; the init flag stops events from being subscribed
            // twice on this controller.
            m_scanHelper = Dalvaria.WasteOnBoard.Util.BarcodeScanner.SocketMobileScanner.GetInstance ();
            
            // A second call, such as ViewWillAppear right after ViewDidLoad, returns here and also
            // skips the status refresh below.
            if (m_scannerInited)
                return;
            
            m_scanHelper.ErrorOccured += OnScannerErrorOccured;
            m_scanHelper.DeviceConnected += OnScannerConnected;
            m_scanHelper.DeviceDisconnected += OnScannerDisconnected;
            m_scanHelper.ScanSucceed += OnScannerScanSucceed;

            m_scannerInited = true;
                    
            // Runs after subscribing, so the label, dot and gray mode match the scanner's state at
            // the moment the handlers were attached.
            UpdateScannerStatus ();           
        }
        
        public override void ViewWillAppear (bool animated)
        {
            base.ViewWillAppear (animated);
            InitExternalScanner ();
        }

        public override void ViewDidDisappear (bool animated)
        {
            base.ViewDidDisappear (animated);
            // After unsubscribing, a hidden controller no longer updates its label or saves
            // scanned barcodes; the next ViewWillAppear subscribes again and refreshes the status.
            ReleaseExternalScanner ();
        }

        void ReleaseExternalScanner ()
        {
            // Does nothing when not subscribed, so repeated disappear calls never remove the
            // handlers twice.
            if (!m_scannerInited || m_scanHelper == null)
                return;

            m_scanHelper.ErrorOccured -= OnScannerErrorOccured;
            m_scanHelper.DeviceConnected -= OnScannerConnected;
            m_scanHelper.DeviceDisconnected -= OnScannerDisconnected;
            m_scanHelper.ScanSucceed -= OnScannerScanSucceed;

            // Cleared so the next InitExternalScanner attaches the handlers again.
            m_scannerInited = false;
        }
        
        void OnScannerErrorOccured (object sender, Dalvaria.WasteOnBoard.Util.BarcodeScanner.ScannerErrorEventArgs e)
        {
            // The error text replaces the status the label showed, until the next connect or
            // disconnect event refreshes it.
            UpdateScannerErrorStatus (e.Error);
        }

        /// <summary>
        /// Shows a scanner error in place of the scanner status.
        /// </summary>
        void UpdateScannerErrorStatus (string error)
        {
            labExternalScannerStatus.Text = error;
        }
        
        void UpdateScannerStatus ()
        {
            if (m_scanHelper == null) {
                return;
            }
            
            // An unknown state leaves the label empty.
            string statusMsg = string.Empty;    
            
            switch (m_scanHelper.Connected) {
            case true:
                statusMsg = NSBundle.MainBundle.LocalizedString ("SCANSTATUSCONNECTED", "SCANSTATUSCONNECTED");
                break;
            case false:
                statusMsg = NSBundle.MainBundle.LocalizedString ("SCANSTATUSDISCONNECTED", "SCANSTATUSDISCONNECTED");
                break;
            }
            
            // The localized connected or disconnected text replaces any error text left by
            // UpdateScannerErrorStatus.
            labExternalScannerStatus.Text = statusMsg;
            
            // Any state other than connected switches to gray mode and blocks manual entry.
            m_grayMode = !m_scanHelper.Connected;
           
            // The dot image and the scanner panel colour change together with the mode.
            if (m_grayMode)
            {
                imgExternalScannerStatus.Image = UIImage.FromBundle ("hardwareScanner/dot_gray.png");
                viewScanner.BackgroundColor = Util.MyUIUtil.ColorFromHexString ("999999");
            }
            else
            {
                imgExternalScannerStatus.Image = UIImage.FromBundle ("hardwareScanner/dot_blue.png");
                viewScanner.BackgroundColor = Util.MyUIUtil.ColorFromHexString ("242B38");
            }
        }
             
        /// <summary>
        /// Connect and disconnect both rerun the full status update, which reads Connected again
        /// rather than relying on which event fired.
        /// </summary>
        void OnScannerConnected (object sender, EventArgs args)
        {
            UpdateScannerStatus ();
        }
        
        void OnScannerDisconnected (object sender, EventArgs args)
        {
            UpdateScannerStatus ();
        }
           
        void OnScannerScanSucceed (object sender, Dalvaria.WasteOnBoard.Util.BarcodeScanner.ScanEventArgs args)
        {
            // The barcode overwrites the field and is saved immediately.
            string barcode = args.BarCode;
            AppendLog (barcode);
        }

        #endregion       

        void AppendLog (string log)
        {
            // Each barcode replaces the whole field: scanning A and then B leaves B.
            txtSerialNum.Text = log;
            // Goes through the save action handler, so subscribers get the same SaveMe call they
            // get from the save button.
            OnSaveClicked (this);
        }
        #region ICardItem implementation

        /// <summary>
        /// Left empty: the fields are written directly by the setters and scanner handlers.
        /// </summary>
        public void UpdateView ()
        {
        }

        public event EventHandler CardItemUpdated;
        
        public UIView CardView
        {
            get { 
                return null;
            }
        }

        void OnCardItemUpdated ()
        {
            if (CardItemUpdated != null)
                CardItemUpdated (this, EventArgs.Empty);
        }

        #endregion

        [Outlet]
        UITextField txtSerialNum { get; set; }

        [Outlet]
        UIButton btnSave { get; set; }

        [Outlet]
        UIButton btnDelete { get; set; }

        [Outlet]
        UIButton btnScan { get; set; }

        [Outlet]
        UIImageView imgExternalScannerStatus { get; set; }

        [Outlet]
        UILabel labExternalScannerStatus { get; set; }

        [Outlet]
        UILabel labIndex { get; set; }

        [Outlet]
        UILabel labSerialNum { get; set; }

        [Outlet]
        UIView viewScanner { get; set; }

        /// <summary>
        /// Each outlet is disposed and set to null; the null checks skip outlets that were never
        /// connected or were already released.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (btnDelete != null) {
                btnDelete.Dispose ();
                btnDelete = null;
            }

            if (btnSave != null) {
                btnSave.Dispose ();
                btnSave = null;
            }

            if (btnScan != null) {
                btnScan.Dispose ();
                btnScan = null;
            }

            if (imgExternalScannerStatus != null) {
                imgExternalScannerStatus.Dispose ();
                imgExternalScannerStatus = null;
            }

            if (labExternalScannerStatus != null) {
                labExternalScannerStatus.Dispose ();
                labExternalScannerStatus = null;
            }

            if (labIndex != null) {
                labIndex.Dispose ();
                labIndex = null;
            }

            if (labSerialNum != null) {
                labSerialNum.Dispose ();
                labSerialNum = null;
            }

            if (txtSerialNum != null) {
                txtSerialNum.Dispose ();
                txtSerialNum = null;
            }

            if (viewScanner != null) {
                viewScanner.Dispose ();
                viewScanner = null;
            }
        }
    }
}
