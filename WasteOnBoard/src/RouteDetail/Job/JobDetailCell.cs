/*
 * Declares a nib-backed job card cell with outlets for a state image, state icon, address,
 * customer name, job status and sequence. Its nib and the localized status label text are loaded
 * once when the type is initialized. AwakeFromNib and UpdateView have empty bodies, so the cell
 * shows its nib content unchanged.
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
    [Register("JobDetailCell")]
    public class JobDetailCell : UITableViewCell, IUpdatableView, ICardItem
    {
        /// <summary>
        /// A format with two slots: string.Format(CombinedLabels, "Status", "Open") yields "Status
        /// : Open".
        /// </summary>
        private const string CombinedLabels = "{0} : {1}";

        public static readonly NSString Key = new NSString("JobDetailCell");
        public static readonly UINib Nib;
        private static readonly string StatusLabel;

        static JobDetailCell()
        {
                Nib = UINib.FromName("JobDetailCell", NSBundle.MainBundle);

            // The localized text is read once at type initialization, so later language changes
            // are not picked up by this field.
            StatusLabel = TextConstants.GetText("BasicAssessmentVisitStatus");
        }

        [Outlet]
        UIImageView imgState { get; set; }

        #region outlet's

        [Outlet]
        UIImageView imgStateIcon { get; set; }

        [Outlet]
        UILabel lblAddress { get; set; }

        [Outlet]
        UILabel lblCustomerName { get; set; }

        [Outlet]
        UILabel lblJobStatus { get; set; }

        [Outlet]
        UILabel lblSequence { get; set; }
        #endregion
        protected JobDetailCell(IntPtr handle)
            : base(handle)
        {
        }

        public event EventHandler Backpressed;

        public event EventHandler CardItemUpdated;

        public UIView CardView
        {
            get { return this; }
        }

        /// <summary>
        /// Recomputed from the current device on every read.
        /// </summary>
        internal static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public override void AwakeFromNib()
        {
        }

        private void ShowDefaultJobDetail()
        {
        }

        public void UpdateView()
        {
        }

        /// <summary>
        /// Disposes and nulls each outlet that is still set, so repeated calls are harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (imgState != null) {
                imgState.Dispose ();
                imgState = null;
            }
            if (imgStateIcon != null) {
                imgStateIcon.Dispose ();
                imgStateIcon = null;
            }
            if (lblAddress != null) {
                lblAddress.Dispose ();
                lblAddress = null;
            }
            if (lblCustomerName != null) {
                lblCustomerName.Dispose ();
                lblCustomerName = null;
            }
            if (lblJobStatus != null) {
                lblJobStatus.Dispose ();
                lblJobStatus = null;
            }
            if (lblSequence != null) {
                lblSequence.Dispose ();
                lblSequence = null;
            }
        }
    }
}
