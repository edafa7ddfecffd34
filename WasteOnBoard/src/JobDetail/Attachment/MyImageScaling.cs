using System;
using CoreGraphics;
using UIKit;

namespace UIImageScaling
{
    /// <summary>
    /// Shrinks pictures taken on the device to the size of its screen.
    /// </summary>
    public static class MyImageScaling
    {
        /// <summary>
        /// With scaleToScreen, an image wider or higher than the screen is scaled down, keeping its
        /// aspect ratio, to fit the screen; any other image is returned as it is.
        /// </summary>
        public static UIImage ScaleImage (UIImage image, bool scaleToScreen)
        {
            var screen = UIScreen.MainScreen.Bounds.Size;
            if (!scaleToScreen || (image.Size.Width <= screen.Width && image.Size.Height <= screen.Height))
                return image;

            var ratio = (nfloat)Math.Min (screen.Width / image.Size.Width, screen.Height / image.Size.Height);
            return image.Scale (new CGSize (image.Size.Width * ratio, image.Size.Height * ratio));
        }
    }
}
