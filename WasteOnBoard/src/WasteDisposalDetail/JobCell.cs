/*
 * Presents one waste-disposal job as a card item (ICardItem) backed by a view controller that
 * loads "JobCellPhone" on phones and "JobCell" otherwise. Information must be assigned before
 * UpdateView, which fills the labels and the switch from Information.Job. Toggling the switch
 * copies its state to that job and to every entry in WasteDisposalJobList, then raises
 * CardItemUpdated so the card container can react.
 */
using System;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.WasteDisposalDetail
{
    [Register("JobCell")]
    public class JobCell : UIViewController, ICardItem
    {
        WasteDisposalInformation _information;

        /// <summary>
        /// The nib is chosen by device idiom when the controller is created.
        /// </summary>
        public JobCell() : base(UserInterfaceIdiomIsPhone ? "JobCellPhone" : "JobCell", null) { }

        static bool UserInterfaceIdiomIsPhone {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public UIView CardView {
            // Reading View loads the controller's nib view if it has not been loaded yet.
            get { return this.View; }
        }

        public Session Session { set; private get; }

        public Job Job { set; private get; }

        public WasteDisposalInformation Information
        {
            set {
                // The value is checked with Verify.ArgumentNotNull before it is stored; there is
                // no getter, so only this class reads it.
                Verify.ArgumentNotNull(value, "Information");
                _information = value;
            }
        }

        public event EventHandler CardItemUpdated;

        internal void OnCardItemUpdated()
        {
            // Copying the handler to a local means a listener that unsubscribes between the check
            // and the call cannot cause a null invocation.
            var handler = CardItemUpdated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region -= view handling =- 

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            // The switch handler is attached when the view appears, not when it loads.
            switchIsSelected.ValueChanged += SwitchIsSelected_ValueChanged;
        }

        void SwitchIsSelected_ValueChanged(object sender, EventArgs e)
        {
            // The job and each of its disposal entries receive the same selected state, so they
            // stay in agreement.
            _information.Job.IsSelected = switchIsSelected.On;
            foreach (var item in _information.WasteDisposalJobList)
            {
                item.IsSelected = switchIsSelected.On;                
            }
            OnCardItemUpdated();
        }

        public void UpdateView()
        {
            lblJobDescription.Text = _information.Job.Description;
            // The three address parts are joined with line breaks, so "12 High St", "Unit 4" and
            // "Depot" appear on three lines.
            lblJobAdress.Text = _information.Job.CustAddress1 + "\n" + _information.Job.CustAddress2 + "\n" + _information.Job.CustAddressSiteName;
            lblJobCity.Text = _information.Job.CustCity;
            lblExtraInformation1.Text = _information.Job.InfoLine1;
            lblExtraInformation2.Text = _information.Job.InfoLine2;
            lblExtraInformation3.Text = _information.Job.InfoLine3;
            // Setting On from code does not send ValueChanged, so filling the view does not raise
            // CardItemUpdated.
            switchIsSelected.On = _information.Job.IsSelected;
        }

        #endregion

        [Outlet]
        UIImageView imgDone { get; set; }

        [Outlet]
        UILabel lblExtraInformation1 { get; set; }

        [Outlet]
        UILabel lblExtraInformation2 { get; set; }

        [Outlet]
        UILabel lblExtraInformation3 { get; set; }

        [Outlet]
        UILabel lblJobAdress { get; set; }

        [Outlet]
        UILabel lblJobCity { get; set; }

        [Outlet]
        UILabel lblJobDescription { get; set; }

        [Outlet]
        UISwitch switchIsSelected { get; set; }

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and nulled, and the null checks make repeated calls
            // harmless.
            if (imgDone != null)
            {
                imgDone.Dispose();
                imgDone = null;
            }

            if (lblExtraInformation1 != null)
            {
                lblExtraInformation1.Dispose();
                lblExtraInformation1 = null;
            }

            if (lblExtraInformation2 != null)
            {
                lblExtraInformation2.Dispose();
                lblExtraInformation2 = null;
            }

            if (lblExtraInformation3 != null)
            {
                lblExtraInformation3.Dispose();
                lblExtraInformation3 = null;
            }

            if (lblJobAdress != null)
            {
                lblJobAdress.Dispose();
                lblJobAdress = null;
            }

            if (lblJobCity != null)
            {
                lblJobCity.Dispose();
                lblJobCity = null;
            }

            if (lblJobDescription != null)
            {
                lblJobDescription.Dispose();
                lblJobDescription = null;
            }

            if (switchIsSelected != null)
            {
                switchIsSelected.Dispose();
                switchIsSelected = null;
            }
        }
    }
}
