/*
 * Supplies the tip site card that TipSiteAssignTableViewCell hosts through the
 * MyCardView.ICardItem members. The cell calls UpdateView once, adds CardView to its content view,
 * passes the session and job through Update, and sizes its row from ContentHeightForTableViewCell.
 * CardItemUpdated tells the cell to measure again.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


using System.IO;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib;
using MyCardView = Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Tip;

namespace WasteOnBoard.JobDetail
{
    [Register("TipSiteAssignViewController")]
    public class TipSiteAssignViewController : UIViewController, MyCardView.ICardItem
    {
        const string LogSource = "TipSiteAssignViewController";

        private UIPopoverController m_popOver;
        private TipRecordEditorViewController2 m_tipRecordEditor;

        public TipSiteAssignViewController()
        {
        }

        public override void ViewDidLoad()
        {
        }

        void HandleTouchUpInsideNavigate(object sender, EventArgs e)
        {
        }

        void HandleBtnAddhandleTouchUpInside(object sender, EventArgs e)
        {
        }

        void AddTipRecord(NSObject sender)
        {
        }

        void DismissEditor()
        {
        }

        public event EventHandler TipRecordAdded;

        /// <summary>
        /// The cell reads ContentHeightForTableViewCell right after this returns, so the height
        /// must already match the new session and job.
        /// </summary>
        public void Update(Session session, Job job)
        {
        }

        public void UpdateView()
        {
        }

        void UpdateViewFrameSize()
        {
        }

        void UpdateViewFrameSize(bool otherView)
        {
        }

        protected void ViewDidAppear()
        {
        }

        /// <summary>
        /// The hosting cell adds 18 points to get its row height. For example, 140 gives a row of
        /// 158.
        /// </summary>
        public nfloat ContentHeightForTableViewCell { get; }

        /// <summary>
        /// The cell resizes this view to its row height on every layout pass, with 158 points as
        /// the minimum.
        /// </summary>
        public UIView CardView { get; }

        /// <summary>
        /// The cell redoes its layout and asks the table for a new row height only when the height
        /// it derives changes.
        /// </summary>
        public event EventHandler CardItemUpdated;

        void OnCardItemUpdated()
        {
        }

        [Outlet]
        UIButton btnNavigate { get; set; }

        [Outlet]
        UILabel labStatus { get; set; }

        [Outlet]
        UILabel labTipSiteAddress { get; set; }

        [Outlet]
        UILabel labTipSiteName { get; set; }

        [Outlet]
        UIImageView statusIcon { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
