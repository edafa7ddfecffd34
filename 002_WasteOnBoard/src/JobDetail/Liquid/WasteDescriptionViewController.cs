using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.JobDetail.Liquid
{
	[Register("WasteDescriptionViewController")]
	public partial class WasteDescriptionViewController : UIViewController, ISectionCell
	{
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			if (m_tableViewCell == null)
			{
				m_tableViewCell = new UITableViewCell(UITableViewCellStyle.Default, null);
				m_tableViewCell.ContentView.AddSubview(View);
			}
			return m_tableViewCell;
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
		/// Treatment, Stockout, TreatmentUom, WasteClass and TreatmentStyle must be present; only
		/// JobSite and its WasteCode may be null.
		/// </summary>
		public void Update(Session session, Job job)
		{
			var stockout = job.Treatment.Stockout;
			labWasteName.Text = stockout.WasteName ?? string.Empty;
			labOriginCode.Text = stockout.PrimaryActivityCode ?? string.Empty;
			// A missing job site or waste code gives a blank field rather than an error.
			labWasteCode.Text = job.JobSite != null && job.JobSite.WasteCode != null ? job.JobSite.WasteCode.Name : string.Empty;
			// A null ticket quantity formats as empty, which leaves just the unit, for example "
			// L".
			labAmount.Text = string.Format("{0} {1}", stockout.TicketQuantity, TextConstants.GetText(job.TreatmentUom.UomName));
			// Class and style names are used as text keys and are passed through TextConstants for
			// display.
			labPhysicalNature.Text = TextConstants.GetText(job.Treatment.WasteClass.WasteClassName);
			labWasteType.Text = TextConstants.GetText(job.Treatment.TreatmentStyle.TreatmentStyleName);
			labTreatmentProposed.Text = job.Treatment.Treatment.TreatmentName;
			labContaminants.Text = job.Treatment.Contaminants ?? string.Empty;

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
