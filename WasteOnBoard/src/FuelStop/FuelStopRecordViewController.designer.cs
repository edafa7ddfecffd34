using Foundation;
using System.CodeDom.Compiler;

namespace WasteOnBoard.FuelStop
{
    partial class FuelStopRecordViewController
    {
        [Outlet]
		UIKit.UILabel labTime { get; set; }

        [Outlet]
		UIKit.UILabel labFuelStationName { get; set; }

        [Outlet]
		UIKit.UILabel labQtyInLitres { get; set; }

        [Outlet]
		UIKit.UILabel labCost { get; set; }

        [Outlet]
		UIKit.UILabel labReceiptNum { get; set; }
		
		void ReleaseDesignerOutlets ()
		{
			if (labTime != null) {
				labTime.Dispose ();
				labTime = null;
			}

			if (labFuelStationName != null) {
				labFuelStationName.Dispose ();
				labFuelStationName = null;
			}

			if (labQtyInLitres != null) {
				labQtyInLitres.Dispose ();
				labQtyInLitres = null;
			}

			if (labCost != null) {
				labCost.Dispose ();
				labCost = null;
			}

			if (labReceiptNum != null) {
				labReceiptNum.Dispose ();
				labReceiptNum = null;
			}
		}
    }
}
