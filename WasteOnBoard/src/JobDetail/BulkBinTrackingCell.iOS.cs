/*
 * A table cell, registered for Objective-C as BulkBinTrackingCell, that implements
 * MyCardView.IUpdatableView, so a card view can ask it to redraw through UpdateView. It takes a
 * BulkJob and a Session through write-only properties. Delivered and removed bins each have an
 * edit button, a serial-number label and a location label, and both edit buttons lead into
 * ShowBinItemEditor with a BulkBinMovementEditorController.EditingMode. A UIPopoverController
 * field lets the cell keep hold of an open popover.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.BinSerialTracking;
using Dalvaria.WasteOnBoard.Model.BinTracking;

namespace WasteOnBoard.JobDetail
{
    [Register("BulkBinTrackingCell")]
    public class BulkBinTrackingCell: UITableViewCell, Dalvaria.WasteOnBoard.UILib.MyCardView.IUpdatableView
    {
        #region Constants

        public static readonly UINib Nib;
        /// <summary>
        /// The same text as the registered class name, held as an NSString for use as a native key.
        /// </summary>
        public static readonly NSString Key = new NSString("BulkBinTrackingCell");

        #endregion
        #region Fields
        UIPopoverController m_popOver;

        #endregion
        #region Constructors / Destructor

        /// <summary>
        /// The runtime calls this handle constructor when it creates the managed object for a
        /// native cell, and event wiring runs at that point.
        /// </summary>
        public BulkBinTrackingCell(IntPtr handle): base(handle)
        {
            WireupEvents();
        }

        void WireupEvents()
        {			
        }

        #endregion
        #region Methods

        #endregion
        #region Properties

        public BulkJob Job {set{}}

        public Session Session {set{}}

        #endregion
        #region Event Handlers

        /// <summary>
        /// Action binds the native selector DoEditBinDelivered: to this method; the trailing colon
        /// means the selector passes one argument, the sender.
        /// </summary>
        [Action("DoEditBinDelivered:")]
        void DoEditBinDelivered (Foundation.NSObject sender)
        {
        }

        [Action("DoEditBinRemoved:")]
        void DoEditBinRemoved (Foundation.NSObject sender)
        {
        }

        #endregion

        #region Implementation of IUpdatableView
        public void UpdateView()
        {
        }

        private void UpdateBinLabel (bool enabled, BinDeliveryRemovalItem bin, UILabel labSerialNum, UILabel labLocation, string locationFormat, string locationFormatWhenNull)
        {
        }

        /// <summary>
        /// The bin, the mode it is edited in and the button it came from are passed together, so
        /// one method serves both the delivered and the removed bin.
        /// </summary>
        void ShowBinItemEditor (BinDeliveryRemovalItem bin, BulkBinMovementEditorController.EditingMode mode, UIButton button)
        {
        }

        void DismissPopOverOrModalView ()
        {        
        }

        #endregion


        #region IXCode Inspectors
        [Outlet]
        UIButton btnEditBinDelivered {set{}}

        [Outlet]
        UIButton btnEditBinRemoved {set{}}

        [Outlet]
        UILabel labBinDelivered {set{}}

        [Outlet]
        UILabel labBinDeliveredLocation {set{}}

        [Outlet]
        UILabel labBinRemoved {set{}}

        [Outlet]
        UILabel labBinRemovedLocation {set{}}

        void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
