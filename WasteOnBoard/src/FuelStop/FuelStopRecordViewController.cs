using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.FuelStop
{
	[Register ("FuelStopRecordViewController")]
	public partial class FuelStopRecordViewController : UIViewController
	{
		public bool ShowJobNumber = true;

		/// <summary>
		/// A fuel stop's row, from its nib.
		/// </summary>
		public FuelStopRecordViewController () : base ("FuelStopRecordViewController", null)
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			
			// Clear any references to subviews of the main view in order to
			// allow the Garbage Collector to collect them sooner.
			ReleaseDesignerOutlets ();
		}
		
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				return 	View.Bounds.Height;
			}
		}
		
		/// <summary>
		/// Fills the labels from one fuel stop record; time uses the short time pattern.
		/// </summary>
		public void Update(FuelStopRecord data)
		{
			labTime.Text = data.FuelStopAt.ToString("t");
			labFuelStationName.Text = data.FuelStationName;
			// Litres always show two decimals after a leading space, as in " 12.50 Litres".
			labQtyInLitres.Text = data.QtyInLitresFloat.ToString(" 0.00 Litres");
			
			if (ShowJobNumber == true)
			{
				labReceiptNum.Text = "#" + data.ReceiptNum;
			}
			else
			{
				labReceiptNum.Text = null;
			}

			// Cost uses grouping and two decimals, for example 1234.5 gives "$1,234.50".
			labCost.Text = string.Format("${0:#,0.00}", data.CostFloat);
		}
	}
}
