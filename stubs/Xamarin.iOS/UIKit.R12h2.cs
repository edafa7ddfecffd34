// Stand-in for Xamarin.iOS UIKit: the navigation bar's bar style. Nothing is drawn; the style is kept.
namespace UIKit
{
	public enum UIBarStyle
	{
		Default,
		Black,
		BlackTranslucent = 2
	}

	public partial class UINavigationBar
	{
		public UIBarStyle BarStyle { get; set; }
	}
}
