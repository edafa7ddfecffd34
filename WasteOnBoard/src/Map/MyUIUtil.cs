using UIKit;

namespace WasteOnBoard.Util
{
	/// <summary>
	/// Images and colours for the app's screens.
	/// </summary>
	public static partial class MyUIUtil
	{
		/// <summary>
		/// A button background from the app bundle whose 20-point left and right caps stay fixed while the middle
		/// stretches; null when the bundle has no such image.
		/// </summary>
		public static UIImage ButtonImageFromResourceName(string resourceName)
		{
			var image = UIImage.FromBundle(resourceName);
			return image == null ? null : image.CreateResizableImage(new UIEdgeInsets(0, 20, 0, 20), UIImageResizingMode.Stretch);
		}

		/// <summary>
		/// The light grey behind the lists and cards of a screen.
		/// </summary>
		public static readonly UIColor StandardViewBackgroundcolor = UIColor.FromRGB(239, 239, 244);
	}
}
