using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib
{
    public static class UIButtonHelper
    {
        /// <summary>
        /// Created once, when the class is first used.
        /// </summary>
        static readonly UIColor ForeColor = MyColorManager.FromUIColor(ColorConst.ButtonForeColor);
        static readonly UIColor ForeColorAlpha = MyColorManager.FromUIColor(ColorConst.ButtonForeColor, ColorConst.ButtonPressedAlpha);

        /// <summary>
        /// Settings the button states
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="fileName">File name for button backround image</param>
        /// <param name="normalButton">Normal button.</param>
        /// <param name="pressedButton">Pressed button.</param>
        public static void AddStateColors(this UIButton key, string fileName, UIColor normalButton, UIColor pressedButton)
        {
            // Disabled titles reuse the normal colour. Only the Normal background image is set.
            key.SetTitleColor(normalButton, UIControlState.Normal);
            key.SetTitleColor(pressedButton, UIControlState.Highlighted);
            key.SetTitleColor(normalButton, UIControlState.Disabled);
            key.StrechableButtonImage(fileName, UIControlState.Normal);
        }

        /// <summary>
        /// Settings the button state.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="fileName">File name for button backround image</param>
        /// <param name="normalState">Normal state.</param>
        /// <param name="pressedButton">Pressed button.</param>
        /// <param name="txtPressed">Text pressed.</param>
        public static void AddStateColors(this UIButton key, string fileName, UIColor normalState, UIColor pressedButton, UIColor txtPressed)
        {
            // Titles use pressedButton for Normal and Disabled, and the class's ForeColorAlpha for
            // Highlighted.
            key.SetTitleColor(pressedButton, UIControlState.Normal);
            key.SetTitleColor(ForeColorAlpha, UIControlState.Highlighted);
            key.SetTitleColor(pressedButton, UIControlState.Disabled);
            key.StrechableButtonImage(fileName, UIControlState.Normal);
        }

        /// <summary>
        /// Settings the button sate.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="fileName">File name for button backround image</param>
        /// <param name="normalButton">Normal button.</param>
        /// <param name="pressedButton">Pressed button.</param>
        /// <param name="txtNormal">Text normal.</param>
        /// <param name="txtPressed">Text pressed.</param>
        public static void AddStateColors(this UIButton key, string fileName, UIColor normalButton, UIColor pressedButton, UIColor txtNormal, UIColor txtPressed)
        {
            key.SetTitleColor(txtNormal, UIControlState.Normal);
            key.SetTitleColor(txtPressed, UIControlState.Highlighted);
            key.SetTitleColor(txtPressed, UIControlState.Disabled);
            key.StrechableButtonImage(fileName, UIControlState.Normal);
        }

        /// <summary>
        /// Sets the strechable button image.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="imageFile">Image file.</param>
        /// <param name="state">State.</param>
        public static void StrechableButtonImage(this UIButton key, string imageFile, UIControlState state = UIControlState.Normal)
        {
            key.SetBackgroundImage(MyColorManager.StretchPhotoImages(imageFile), state);
        }

        /// <summary>
        /// Gives the button the style of the standard rounded GrayBorder button.
        /// </summary>
        /// <param name="key">UIButton</param>
        /// <param name="bkgrndImage">Use a custom color for the button, empty by default</param>
        /// <param name="adjustFontSizeToWidth">If set to <c>true</c> Automatic font size adjust text to width of button. Default is true</param>
        public static void DefaultButtonStyle(this UIButton key, string bkgrndImage = "",string disabledBkgrndImage="ButtonGrey.png",  bool adjustFontSizeToWidth = true)
		{
            // A blank or null bkgrndImage falls back to ButtonOrange.png.
            key.AddStateColors(string.IsNullOrWhiteSpace(bkgrndImage) ? "ButtonOrange.png" : bkgrndImage, ForeColor, ForeColorAlpha);
            key.SetTitleColor(ForeColorAlpha, UIControlState.Disabled);
            key.StrechableButtonImage(disabledBkgrndImage, UIControlState.Disabled);
            key.TitleLabel.AdjustsFontSizeToFitWidth = adjustFontSizeToWidth;
        }

		/// <summary>
		/// Gives the button the style of the standard rounded GrayBorder button.
		/// </summary>
		/// <param name="key">The keyword this used of as the original "View"</param>
		/// <param name="adjustFontSizeToWidth">If set to <c>true</c> Automatic font size adjust text to width of button. Default is true</param>
		public static void BorderButtonStyle(this UIButton key, UIColor borderColor = null, float borderWidth=1, float cornerRadius = 10, bool adjustFontSizeToWidth = true)
		{
			UIColor titleColor = MyColorManager.FromUIColor(ColorConst.LoginTextColor);

			// A null border colour becomes clear, so the border width draws nothing visible.
			if (borderColor == null)
			{
				borderColor = UIColor.Clear;
			}

			key.SetTitleColor(titleColor, UIControlState.Normal);
			key.SetTitleColor(titleColor, UIControlState.Highlighted);
			key.SetTitleColor(titleColor, UIControlState.Disabled);
			key.StrechableButtonImage(ColorConst.ButtonLoginImageString, UIControlState.Normal);
            key.TitleLabel.AdjustsFontSizeToFitWidth = adjustFontSizeToWidth;
            key.Layer.BorderWidth = borderWidth;
			// The layer takes a CoreGraphics colour, not a UIColor.
			key.Layer.BorderColor = borderColor.CGColor;
			key.Layer.CornerRadius = cornerRadius;
		}
	}
}
