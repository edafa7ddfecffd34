using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// The fonts and colours the app's item screens are drawn with.
	/// </summary>
	public class ThemeProvider
	{
		public static readonly ThemeProvider Current = new ThemeProvider ();

		public UIFont Font { get; set; } = UIFont.SystemFontOfSize (17, UIFontWeight.Regular);

		public UIFont FontUltraLight24 { get; set; } = UIFont.SystemFontOfSize (24, UIFontWeight.UltraLight);

		public UIColor ComplimentColor { get; set; } = UIColor.FromRGB (0, 122, 255);
	}
}
