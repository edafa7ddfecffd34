using UIKit;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// A navigation controller on the screen, as the app's are: a screen pushed on it appears (its ViewWillAppear and
	/// ViewDidAppear run), one popped from it disappears.
	/// </summary>
	static class Shown
	{
		public static UINavigationController Navigation()
		{
			var navigation = new UINavigationController(new UIViewController());
			new UIViewController().PresentViewController(navigation, false, null);
			return navigation;
		}
	}
}
