/*
 * A table source that holds a list of waste flow numbers and a font for its rows. One constructor
 * takes the numbers and uses a 9-point system font. The other takes only a font and leaves the
 * list null.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;

namespace WasteOnBoard.WasteDisposalDetail
{
	public class TipSiteRouteWasteFlow : UITableViewSource
	{
		const string CellIdentifier = "RouteWasteFlowCell";
		readonly List<string> _wasteFlowNumbers;
		readonly UIFont _font;

		public TipSiteRouteWasteFlow(List<string> wasteflowNumbers)
		{
			_wasteFlowNumbers = wasteflowNumbers;
			_font = UIFont.SystemFontOfSize(9);
		}

		public TipSiteRouteWasteFlow (Route route, UIFont font)
		{
			_font = font;
		}

	}
}
