using System;
using CoreGraphics;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.ExtensionMethods
{
	public static class GeometryExtensions
	{
		/// <summary>
		/// The rectangle moved down by delta (up for a negative delta).
		/// </summary>
		public static CGRect OffsetY (this CGRect rect, nfloat delta)
		{
			return new CGRect (rect.X, rect.Y + delta, rect.Width, rect.Height);
		}

		/// <summary>
		/// An image of the given size filled with one colour.
		/// </summary>
		public static UIImage CreateImage (this CGSize size, CGColor color)
		{
			UIGraphics.BeginImageContext (size);
			var context = UIGraphics.GetCurrentContext ();
			context.SetFillColor (color);
			context.FillRect (new CGRect (CGPoint.Empty, size));
			var image = UIGraphics.GetImageFromCurrentImageContext ();
			UIGraphics.EndImageContext ();
			return image;
		}
	}
}
