using UIKit;

namespace WasteOnBoard.Util
{
	public static class UIFunctions
	{
		/// <summary>
		/// Sends the driver back to the app's login screen once the session's login is gone; what
		/// the given screen presented is dismissed first, so the login screen ends up on top.
		/// </summary>
		public static void OpenLoginScreen(UIViewController controller)
		{
			controller.InvokeOnMainThread(delegate
			{
				if (controller.PresentedViewController != null)
					controller.DismissViewController(false, null);
				AppDelegateCommon.SharedInstance.ShowLoginScreen(TextConstants.GetText("Your login has expired. Please log in again."));
			});
		}
	}
}
