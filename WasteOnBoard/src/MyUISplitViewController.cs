/*
 * Split view controller whose view-load override has an empty body.
 */
using Foundation;
using UIKit;

namespace WasteOnBoard
{
	public class MyUISplitViewController : UISplitViewController
	{
		public MyUISplitViewController () : base()
		{
		}

		public override void ViewDidLoad ()
		{
		}
	}
}
