namespace WasteOnBoard
{
	/// <summary>
	/// A screen that takes the rest of an app deeplink (segments joined with ';'); true when it handled it.
	/// </summary>
	public interface IExternalAppDelegateHandlerController
	{
		bool ProcessDeeplink(string deeplink);
	}
}
