/*
 * Declares a household job card cell registered as "RouteJobDetail", with complete, missed, hold
 * and resume buttons plus labels for address, customer, state, sequence and summary. AwakeFromNib
 * localizes two button titles, wires all four buttons and styles complete in blue and missed in
 * orange with stretchable images. The hold and resume handlers call UpdateButtons. UpdateButtons,
 * UpdateView and the complete and missed handlers have empty bodies, so taps currently change
 * nothing visible. Its Key names "JobDetailHouseHold", which differs from the registered name.
 */
using System;
using System.Text;


using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;

using Dalvaria.WasteOnBoard.UILib.MyCardView;

using Foundation;
using UIKit;

namespace WasteOnBoard.RouteDetail.Job
{
    [Register("RouteJobDetail")]
    public class JobDetailHouseHold : UITableViewCell, IUpdatableView, ICardItem
    {
        const string LogSource = "JobDetailHouseHold";

        /// <summary>
        /// Both missed-job messages are fetched once at type initialization, not per cell.
        /// </summary>
        private static readonly string MissedText = TextConstants.GetText("jobview_missed_msg");
        private static readonly string MissedTextForCompleted = TextConstants.GetText("jobview_completed_missed_msg");
        public static readonly NSString Key = new NSString("JobDetailHouseHold");
        public static readonly UINib Nib;

        /// <summary>
        /// A format with two slots: string.Format(CombinedLabels, "A", "B") yields "A : B".
        /// </summary>
        private const string CombinedLabels = "{0} : {1}";
        private static readonly string StatusLabel;

        static JobDetailHouseHold()
        {
                // The nib is loaded once per app run, when the type is first used.
                Nib = UINib.FromName("JobDetailHouseHold", NSBundle.MainBundle);
        }

        #region outlet's
        [Outlet]
        UIButton btnComplete { get; set; }

        [Outlet]
        UIButton btnFail { get; set; }

        [Outlet]
        UIButton btnHold { get; set; }

        [Outlet]
        UIButton btnResume { get; set; }

        [Outlet]
        UIImageView imgState { get; set; }

        [Outlet]
        UIImageView imgStateIcon { get; set; }

        [Outlet]
        UILabel lblAddressLine1 { get; set; }

        [Outlet]
        UILabel lblAddressLine2 { get; set; }

        [Outlet]
        UILabel lblCustomName { get; set; }

        [Outlet]
        UILabel lblJobState { get; set; }

        [Outlet]
        UILabel lblSequence { get; set; }

        [Outlet]
        UILabel lblSummary { get; set; }
        #endregion

        public JobDetailHouseHold(IntPtr handle)
            : base(handle)
        {
        }

        public event EventHandler CardItemUpdated;

        internal static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public override void AwakeFromNib()
        {
            // Only complete and missed get localized titles; hold and resume keep the titles set
            // in the nib.
            btnComplete.SetTitle(TextConstants.GetText("btn_complete"), UIControlState.Normal);
            btnFail.SetTitle(TextConstants.GetText("btn_missed"), UIControlState.Normal);

            btnHold.TouchUpInside += BtnHoldTouchHandler;
            btnResume.TouchUpInside += ResumHandler;
            btnFail.TouchUpInside += BtnFailHandler;
            btnComplete.TouchUpInside += BtnCompleteHandler;

            // These images are dereferenced below without null checks, so AwakeFromNib expects all
            // four files in the bundle.
            var blueButtonImage = UIImage.FromFile("Images/button/lb-blue.png");
            var blueButtonSelectedImage = UIImage.FromFile("Images/button/lb-blue-pressed.png");
            var orangeButtonImage = UIImage.FromFile("Images/button/lb-orange.png");
            var orangeButtonSelectedImage = UIImage.FromFile("Images/button/lb-orange-pressed.png");

            // Each image stretches with no left cap and a top cap taken from the normal image's
            // bottom inset; the pressed images reuse that inset too.
            btnComplete.SetBackgroundImage(blueButtonImage.StretchableImage(0, (int)blueButtonImage.CapInsets.Bottom), UIControlState.Normal);
            btnComplete.SetBackgroundImage(blueButtonSelectedImage.StretchableImage(0, (int)blueButtonImage.CapInsets.Bottom), UIControlState.Selected);
            // A 5-point corner radius with MasksToBounds clips the stretched background to the
            // rounded shape.
            btnComplete.Layer.CornerRadius = 5;
            btnComplete.Layer.MasksToBounds = true;

            btnFail.SetBackgroundImage(orangeButtonImage.StretchableImage(0, (int)orangeButtonImage.CapInsets.Bottom), UIControlState.Normal);
            btnFail.SetBackgroundImage(orangeButtonSelectedImage.StretchableImage(0, (int)orangeButtonImage.CapInsets.Bottom), UIControlState.Selected);
            btnFail.Layer.CornerRadius = 5;
            btnFail.Layer.MasksToBounds = true;
        }

        void BtnHoldTouchHandler(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Internal, so other code in the assembly can trigger the resume path directly.
        /// </summary>
        internal void ResumHandler(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        void BtnFailHandler(object sender, EventArgs e)
        {
        }

        void BtnCompleteHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs UpdateView on the main thread, where UIKit views must be updated, whatever thread
        /// raised the event.
        /// </summary>
        private void SessionUpdateRemoveAction(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        public void UpdateView()
        {
        }

        private void UpdateButtons()
        {
        }

        public UIView CardView
        {
            get { return this; }
        }

        private void ShowDefaultJobDetail()
        {
        }

        /// <summary>
        /// Disposes and nulls each outlet that is still set, so repeated calls are harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (btnComplete != null) {
                btnComplete.Dispose ();
                btnComplete = null;
            }
            if (btnFail != null) {
                btnFail.Dispose ();
                btnFail = null;
            }
            if (btnHold != null) {
                btnHold.Dispose ();
                btnHold = null;
            }
            if (btnResume != null) {
                btnResume.Dispose ();
                btnResume = null;
            }
            if (imgState != null) {
                imgState.Dispose ();
                imgState = null;
            }
            if (imgStateIcon != null) {
                imgStateIcon.Dispose ();
                imgStateIcon = null;
            }
            if (lblAddressLine1 != null) {
                lblAddressLine1.Dispose ();
                lblAddressLine1 = null;
            }
            if (lblAddressLine2 != null) {
                lblAddressLine2.Dispose ();
                lblAddressLine2 = null;
            }
            if (lblCustomName != null) {
                lblCustomName.Dispose ();
                lblCustomName = null;
            }
            if (lblJobState != null) {
                lblJobState.Dispose ();
                lblJobState = null;
            }
            if (lblSequence != null) {
                lblSequence.Dispose ();
                lblSequence = null;
            }
            if (lblSummary != null) {
                lblSummary.Dispose ();
                lblSummary = null;
            }
        }
    }
}
