using System;
using System.Globalization;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard.Util
{
	public static partial class MyUIUtil
	{
		/// <summary>
		/// The colour of a "RRGGBB" hex string (a leading '#' is allowed), e.g. "242B38".
		/// </summary>
		public static UIColor ColorFromHexString(string hex)
		{
			var rgb = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return UIColor.FromRGB((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
		}

		/// <summary>
		/// A 1x1 image filled with the colour, to use as a button background.
		/// </summary>
		public static UIImage ImageFromColor(UIColor color)
		{
			var rect = new CGRect(0, 0, 1, 1);
			UIGraphics.BeginImageContext(rect.Size);
			var context = UIGraphics.GetCurrentContext();
			context.SetFillColor(color.CGColor);
			context.FillRect(rect);
			var image = UIGraphics.GetImageFromCurrentImageContext();
			UIGraphics.EndImageContext();
			return image;
		}
	}
}
