/*
 * Fills a tip record's row, loaded from the WeightList nib, and offers it to a card container
 * through MyCardView.ICardItem. The card is the controller's own view, and its content height is
 * the docket label's height. Update stores the record and UpdateView copies its fields into the
 * outlets, so a record must be given through Update before UpdateView runs on its own.
 * ShowJobNumber is read on each UpdateView, so a change to it shows only after the next update.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using MyCardView = Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.Tip
{
    [Register("TipRecordViewController")]
    public class TipRecordViewController : UIViewController, MyCardView.ICardItem
    {
        const string ViewName = "WeightList";

        public bool ShowJobNumber;


        /// <summary>
        /// A tip record's row, from its nib (WeightList).
        /// </summary>
        public TipRecordViewController() : base(ViewName, null)
        {
        }

        TipRecord m_data;

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }
        #region MyCardView.ICardItem implementation

        // Card stuff
        public nfloat ContentHeightForTableViewCell
        {
            // Only the docket label's height counts, as laid out in the nib, not the whole view's.
            get { return labDocketNum.Frame.Height; }
        }

        public void Update(TipRecord data)
        {
            m_data = data;
            UpdateView();
        }

        /// <summary>
        /// The record's docket, its tip site and waste type, its net weight in the preferred unit,
        /// its follow-up sheet and the jobs it was for.
        /// </summary>
        public void UpdateView()
        {
            labDocketNum.Text = m_data.DocketNum;

            // Without a waste type unit, the name label gets null and the location label an empty
            // text.
            labName.Text = m_data.WasteTypeUom == null ? null : m_data.WasteTypeUom.SiteName;
            labLocation.Text = m_data.WasteTypeUom == null ? "" : m_data.WasteTypeUom.FullUom;

            // Onsite weight
			var weight = "(" + WeightConvert.GetPreferedWeightUnits() + ")";

            labTime.Text = "";
            labFollowUpSheet.Text = m_data.FolluwUpNumber;
            // A list of J1 and J2 gives "J1, J2"; a null list clears the label.
            labJobNumbers.Text = m_data.JobNumbers == null ? null : string.Join(", ", m_data.JobNumbers);

            // Unit suffix is appended to the number, giving text such as "3500(kg)".
            labWeight.Text = WeightConvert.GetWeightValue(m_data.WeightNet) + weight;

            imageJobNumberIcon.Image = UIImage.FromFile("Images/Docketwaiting.png");

            // The job number icon and the job number label are shown or hidden together.
            if (ShowJobNumber)
            {
                labJobNumbers.Hidden = false;
                imageJobNumberIcon.Hidden = false;
            }
            else
            {
                labJobNumbers.Hidden = true;
                imageJobNumberIcon.Hidden = true;
            }
        }


        public UIView CardView
        {
            get
            {
                // Reading View loads the nib when it isn't loaded yet, so the outlets are set once
                // the card view has been taken.
                return this.View;
            }
        }
        public event EventHandler CardItemUpdated;
        void OnCardItemUpdated()
        {
            if (CardItemUpdated != null)
                CardItemUpdated(this, new EventArgs());
        }

        #endregion

        [Outlet]
        UIButton btnGoToJob { get; set; }

        [Outlet]
        UIImageView imageJobNumberIcon { get; set; }

        [Outlet]
        UILabel labDocketNum { get; set; }

        [Outlet]
        UILabel labFollowUpSheet { get; set; }

        [Outlet]
        UILabel labJobNumbers { get; set; }

        [Outlet]
        UILabel labLocation { get; set; }

        [Outlet]
        UILabel labName { get; set; }

        [Outlet]
        UILabel labTime { get; set; }

        [Outlet]
        UILabel labWeight { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
