using UIKit;

namespace WasteOnBoard.DORBENO.VIR
{
	/// <summary>
	/// Tells the kind of device from its idiom, model and screen height in points
	/// (480 iPhone, 568 iPhone5, 667 iPhone6, 736 iPhone6_Plus); anything else is Unknown.
	/// </summary>
	public static class IPhoneInfoHelper
	{
		public enum iPhone_Type
		{
			Unknown,
			iPhone,
			iPhone5,
			iPhone6,
			iPhone6_Plus,
			iPodTouch,
			iPad
		}

		public static iPhone_Type GetDeviceTypeForYouDonotKnow()
		{
			var device = UIDevice.CurrentDevice;
			if (device.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad)
				return iPhone_Type.iPad;
			if (device.Model.Contains("iPod"))
				return iPhone_Type.iPodTouch;
			var bounds = UIScreen.MainScreen.Bounds;
			switch ((int)System.Math.Max((double)bounds.Height, (double)bounds.Width))
			{
				case 480: return iPhone_Type.iPhone;
				case 568: return iPhone_Type.iPhone5;
				case 667: return iPhone_Type.iPhone6;
				case 736: return iPhone_Type.iPhone6_Plus;
				default: return iPhone_Type.Unknown;
			}
		}
	}
}
