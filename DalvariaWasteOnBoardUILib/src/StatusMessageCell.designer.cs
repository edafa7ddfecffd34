using Foundation;

namespace Dalvaria.WasteOnBoard.UILib
{
	partial class StatusMessageCell
	{
		[Outlet]
		UIKit.UIActivityIndicatorView actIndicator { get; set; }

		[Outlet]
		UIKit.UIButton btnAction { get; set; }

		[Outlet]
		UIKit.UIImageView imgIcon { get; set; }

		[Outlet]
		UIKit.UILabel labMessage { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (actIndicator != null) {
				actIndicator.Dispose ();
				actIndicator = null;
			}

			if (btnAction != null) {
				btnAction.Dispose ();
				btnAction = null;
			}

			if (imgIcon != null) {
				imgIcon.Dispose ();
				imgIcon = null;
			}

			if (labMessage != null) {
				labMessage.Dispose ();
				labMessage = null;
			}
		}
	}
}
