using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.VIR
{
	/// <summary>
	/// The log-off card telling the driver the truck's start reading, which the end odometer may
	/// not be below.
	/// </summary>
	public class KmCloseWasteTruck : UIView
	{
		public KmCloseWasteTruck(Session session)
		{
			AddSubview(new UILabel
			{
				Lines = 0,
				Text = TextConstants.GetText("Close the truck") + " " + session.TruckNr + "\n"
					+ TextConstants.GetText("Odometer at the start of the run") + ": " + session.StartOdometer
			});
		}
	}
}
