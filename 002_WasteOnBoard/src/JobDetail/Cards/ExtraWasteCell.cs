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

        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Only shows a quantity that is already set; a null job throws.
        /// </summary>
        public Job Job
        {
            set
            {
                if (value.ExtraWaste > 0)
                {
                    UpdateWasteLabel(value.ExtraWaste);
                }
            }
        }

        public override void AwakeFromNib()
        {
            
        }

        private void SliderWasteValueChanged(object sender, EventArgs e)
        {
            // Rounds the slider to whole steps, e.g. 2.6 snaps to 3 and shows "3m³".
            double step = Math.Round(sliderWaste.Value);
            sliderWaste.SetValue((float)step, false);
            UpdateWasteLabel(step);
        }

        public void UpdateView()
        {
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
