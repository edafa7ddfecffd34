/*
 * A job card where the driver sets a job's extra waste on a slider capped at 10 and snapped to
 * whole numbers. Setting Job copies the job's value into the slider and label. A slider change
 * rounds the value; when the result differs from the job's value, it is written to the job, saved
 * through the shared session and announced with CardItemUpdated.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail.Cards
{
    [Register("ExtraWasteCell")]
	public class ExtraWasteCell : UITableViewCell , IUpdatableView, ICardItem
	{
		public static readonly NSString Key = new NSString("ExtraWasteCell");
		public static readonly UINib Nib;

		static ExtraWasteCell()
		{
            Nib = UINib.FromName("ExtraWasteCell", NSBundle.MainBundle);
		}

        public ExtraWasteCell(IntPtr handle) : base(handle)
		{
		}

        public UIView CardView
        {
            get { return this; }
        }

        /// <summary>
        /// Raised when the extra waste entered changed the job.
        /// </summary>
        public event EventHandler CardItemUpdated;

        private Job m_job;

        public Job Job
        {
            set
            {
                m_job = value;
                // The label is written only for positive amounts, so a job with 0 leaves the
                // label's earlier text in place.
                if (value.ExtraWaste > 0)
                {
                    UpdateWasteLabel(value.ExtraWaste);
                }
                sliderWaste.SetValue((float)value.ExtraWaste, false);
                // The slider is enabled only when the job allows completing or failing.
                sliderWaste.Enabled = value.AllowCompleteOrFail;
            }
        }

        /// <summary>
        /// The slider is the driver's entry of the extra waste (whole cubic metres).
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            sliderWaste.MaxValue = 10;
            sliderWaste.ValueChanged += SliderWasteValueChanged;
        }

        /// <summary>
        /// The quantity chosen is the job's extra waste, kept and reported by the session.
        /// </summary>
        private void SliderWasteValueChanged(object sender, EventArgs e)
        {
            // Rounding runs on every change. For example, 3.6 snaps the slider to 4 and the label
            // reads "4m³", while 2.5 rounds to 2 because Math.Round rounds a midpoint to the even
            // number.
            double step = Math.Round(sliderWaste.Value);
            sliderWaste.SetValue((float)step, false);
            UpdateWasteLabel(step);
            // A cell without a job, or an unchanged value, stops here, so saving and the event
            // happen only on a real change.
            if (m_job == null || m_job.ExtraWaste == step)
                return;
            m_job.ExtraWaste = step;
            AppDelegateCommon.SharedInstance.Session.SaveModifiedJob(m_job);
            CardItemUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateView()
        {
            // Reapplies the stored job through the Job setter. Before any job is set it does
            // nothing.
            if (m_job != null)
                Job = m_job;
        }

        private void UpdateWasteLabel(double quant)
        {
            lblQuantWaste.Text = quant + "m\u00B3";
        }

		#region Manual code

		#region Outlets

		[Outlet]
		private UILabel lblQuantWaste { get; set; }

		[Outlet]
		private UISlider sliderWaste { get; set; }
		#endregion Outlets
		private void ReleaseDesignerOutlets ()
		{
			
		}
		#endregion Manual code
    }
}
