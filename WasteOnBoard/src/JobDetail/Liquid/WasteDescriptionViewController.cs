using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Liquid;
using Dalvaria.WasteOnBoard.UILib;
using static WasteOnBoard.JobDetail.Liquid.LiquidOutlets;

namespace WasteOnBoard.JobDetail.Liquid
{
	[Register("WasteDescriptionViewController")]
	public partial class WasteDescriptionViewController : UIViewController, ISectionCell
	{
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			return SectionCell.Get(this, ref m_tableViewCell);
		}

		public nfloat GetCellHeight()
		{
			return View.Frame.Height;
		}
		private static string LogSource = null;
	    public WasteDescriptionViewController()
		{
			if (LogSource == null)
			{
				LogSource = "Liquid.WasteDescriptionViewController";
			}
		}

		public override void DidReceiveMemoryWarning()
		{
		}

		public override void ViewDidLoad()
		{
            base.ViewDidLoad();
		}

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
		}

		/// <summary>
		/// The job must be a liquid job; a missing waste code gives a blank field.
		/// </summary>
		public void Update(Session session, Job job)
		{
			var stockout = (LiquidJob)job;
			labWasteName.Text = job.WasteType ?? string.Empty;
			labOriginCode.Text = stockout.WasteOriginCode ?? string.Empty;
			// A missing waste code gives a blank field rather than an error.
			labWasteCode.Text = stockout.WasteCode ?? string.Empty;
			// The booked quantity with its unit, for example "1200 L".
			labAmount.Text = string.Format("{0} {1}", stockout.WasteQtyBookded, TextConstants.GetText(stockout.WasteQtyBookdedUom ?? string.Empty));
			// Appearance and waste type are used as text keys and are passed through TextConstants for
			// display.
			labPhysicalNature.Text = TextConstants.GetText(stockout.WasteAppearance ?? string.Empty);
			labWasteType.Text = TextConstants.GetText(stockout.HazWasteType ?? string.Empty);
			labTreatmentProposed.Text = stockout.TreatmentProposed;
			labContaminants.Text = stockout.ContaminateCodes != null ? string.Join(", ", stockout.ContaminateCodes) : string.Empty;

            UpdateView();
		}

		private void UpdateView()
		{
            
		}

		[Outlet]
		private UILabel labContaminants { get; set; }

		[Outlet]
		private UILabel labWasteName { get; set; }

		[Outlet]
		private UILabel labOriginCode { get; set; }

		[Outlet]
		private UILabel labWasteCode { get; set; }

		[Outlet]
		private UILabel labAmount { get; set; }

		[Outlet]
		private UILabel labPhysicalNature { get; set; }

		[Outlet]
		private UILabel labWasteType { get; set; }

		[Outlet]
		private UILabel labTreatmentProposed { get; set; }

		void ReleaseDesignerOutlets()
		{
			DisposeOutlets(labContaminants, labWasteName, labOriginCode, labWasteCode, labAmount, labPhysicalNature, labWasteType, labTreatmentProposed);
		}
	}
}
