using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// Lays out the app's screens.
	/// </summary>
	public static class ViewLayoutHelper
	{
		/// <summary>
		/// Sets the image from the app bundle as the background of the controller's view (portrait layout).
		/// Nothing changes when the bundle has no such image.
		/// </summary>
		public static void LoadPortraitImage(UIViewController controller, string imagePath)
		{
			var image = UIImage.FromBundle(imagePath);
			if (image != null)
				controller.View.BackgroundColor = UIColor.FromPatternImage(image);
		}
	}
}
