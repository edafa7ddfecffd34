using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// Small UI helpers of the app's screens.
	/// </summary>
	static class MyUIHelper
	{
		/// <summary>
		/// Shows a message with a single OK button.
		/// </summary>
		public static void AlertMessage(string title, string message)
		{
			new UIAlertView(title, message, null, "OK").Show();
		}
	}
}
