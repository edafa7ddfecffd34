using Foundation;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	partial class ChoiceCheckItemCell2
	{
		[Outlet]
		UIKit.UILabel labIndex { get; set; }

		[Outlet]
		UIKit.UILabel labLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (labIndex != null) {
				labIndex.Dispose ();
				labIndex = null;
			}

			if (labLabel != null) {
				labLabel.Dispose ();
				labLabel = null;
			}
		}
	}
}
