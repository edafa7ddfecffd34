/*
 * A UIKit view controller whose editing mode, one of the nested EditingMode values, is kept in a
 * readonly field, so it is fixed once construction ends. Callers hand it a Session, a
 * BinDeliveryRemovalItem, an initial serial number and an initial bin type id through write-only
 * properties, and can subscribe to its Saved and Canceled events. The screen's buttons, labels,
 * checkmark images and serial-number text field come in through designer outlets.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.BinSerialTracking
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, so an interface file
    /// or native code can create it by that name.
    /// </summary>
    [Register("BulkBinMovementEditorController")]
    public class BulkBinMovementEditorController : UIViewController
    {
        #region Constants

        private const string ViewName = "BulkBin movement";

        #endregion

        #region Fields

        UIBarButtonItem m_btnSave;
        UIBarButtonItem m_btnCancel;
        /// <summary>
        /// Being readonly, this can be assigned only in a constructor or field initializer, so the
        /// mode never changes while the controller lives.
        /// </summary>
        readonly EditingMode m_mode;
        BinDeliveryRemovalItem m_editingBin;
        string m_initBinSerialNum;
        string m_initBinTypeId;
        BinDeliveryRemovalItem m_bin;
        #endregion

        #region Constructors / Destructor

        public BulkBinMovementEditorController()
        {
        }

        /// <summary>
        /// The only constructor that takes a mode; the parameterless one above takes none, so a
        /// controller built with it leaves the mode at its default, Delivery.
        /// </summary>
        public BulkBinMovementEditorController(EditingMode mode)
        {
        }

        #endregion
        #region Methods
        public override void ViewDidLoad()
        {
        }

        #endregion

        #region Event Handlers

        void HandleTouchUpInsideBtnEditDepot(object sender, EventArgs e)
        {
        }

        void HandleTouchUpInsideBtnEditTipSite(object sender, EventArgs e)
        {
        }

        void HandleTouchUpInsideBtnEditBinType(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// With explicit add and remove accessors there is no compiler-generated backing delegate,
        /// so subscribing and unsubscribing run only these bodies.
        /// </summary>
        public event EventHandler Saved
        {
            add{}
            remove{}
        }
        public event EventHandler Canceled {
            add{}
            remove{}
        }

        /// <summary>
        /// Write-only: there is no getter, so callers can set this but can never read it back.
        /// </summary>
        public Session Session {set{}}

        public string InitBinSerialNum {set{}}

        public string InitBinTypeId {set{}}

        public BinDeliveryRemovalItem Bin {set{}}

        void UpdateView()
        {
        }

        void HandleBtnSaveClicked(object sender, EventArgs e)
        {
        }

        #region IXCode Inspectors
        /// <summary>
        /// Outlet marks a property that the runtime fills with the matching view from the interface
        /// file once that file is loaded.
        /// </summary>
        [Outlet]
        UIButton btnEditBinType {set{}}

        [Outlet]
        UIButton btnEditDepot {set{}}

        [Outlet]
        UIButton btnEditTipSite {set{}}

        [Outlet]
        UIImageView imgDepotCheckmark {set{}}

        [Outlet]
        UIImageView imgTipSiteCheckmark {set{}}

        [Outlet]
        UILabel labBinType {set{}}

        [Outlet]
        UILabel labDepot {set{}}

        [Outlet]
        UILabel labLocation {set{}}

        [Outlet]
        UILabel labTipSite {set{}}

        [Outlet]
        UITextField txtSerialNum {set{}}

        void ReleaseDesignerOutlets()
        {       
        }
        #endregion

        /// <summary>
        /// Delivery is declared first, so it has the value 0 and is the default for an
        /// uninitialised EditingMode.
        /// </summary>
        public enum EditingMode
        {
            Delivery, Removal
        }
    }
}
