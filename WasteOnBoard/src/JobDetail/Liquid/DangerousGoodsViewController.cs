/*
 * A liquid job detail section, shown as a table row, that displays the job's dangerous-goods
 * details: shipping name, class, subsidiary risk, UN number, packing group and type, package count
 * and aggregate net quantity. Update copies these from the job into the outlets, and the row
 * height follows the view's frame.
 */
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
	[Register("DangerousGoodsViewController")]
	public partial class DangerousGoodsViewController : UIViewController, ISectionCell
	{
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			// Passed by ref so SectionCell.Get can fill it and return the same row on later calls.
			return SectionCell.Get(this, ref m_tableViewCell);
		}

		public nfloat GetCellHeight()
		{
			// The row height is the section view's frame height as laid out.
			return View.Frame.Height;
		}
		/// <summary>
		/// Shared by all instances and set once, by the first constructor, to
		/// "Liquid.DangerousGoodsViewController".
		/// </summary>
		private static string LogSource = null;
	    public DangerousGoodsViewController()
		{
			if (LogSource == null)
			{
				LogSource = "Liquid.DangerousGoodsViewController";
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
		/// The job must be a liquid job; any missing text field is shown empty.
		/// </summary>
		public void Update(Session session, Job job)
		{
			// A job that is not a LiquidJob makes this cast throw.
			var stockout = (LiquidJob)job;
			labProperShippingName.Text = stockout.ProperShippingName ?? string.Empty;
			labClass.Text = stockout.HazWasteClass ?? string.Empty;
			labSubsidiaryRisk.Text = stockout.HazWasteSubsidiaryRisk ?? string.Empty;
			labUnNumber.Text = stockout.HazWasteUNNumber ?? string.Empty;
			labPackingGroup.Text = stockout.HazWastePackCode ?? string.Empty;
			labPackingType.Text = stockout.PackingType ?? string.Empty;
			// The package count and net quantity go through ToString rather than the empty-string
			// fallback used for the text fields.
			labPackageNumber.Text = stockout.HazWasteNumOfPacks.ToString();
			txtAggregateNetQty.Text = stockout.AggregateNetQuantity.ToString();
            UpdateView();
		}

		private void UpdateView()
		{
		}

		[Outlet]
		private UILabel labProperShippingName { get; set; }

		[Outlet]
		private UILabel labClass { get; set; }

		[Outlet]
		private UILabel labSubsidiaryRisk { get; set; }

		[Outlet]
		private UILabel labUnNumber { get; set; }

		[Outlet]
		private UILabel labPackingGroup { get; set; }

		[Outlet]
		private UILabel labPackingType { get; set; }

		[Outlet]
		private UILabel labPackageNumber { get; set; }

		[Outlet]
		private UITextField txtAggregateNetQty { get; set; }

		void ReleaseDesignerOutlets()
		{
			DisposeOutlets(labProperShippingName, labClass, labSubsidiaryRisk, labUnNumber, labPackingGroup, labPackingType, labPackageNumber, txtAggregateNetQty);
		}
	}
}
