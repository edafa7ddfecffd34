using Foundation;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// The app's string resources (Localizable.strings of the bundle).
	/// </summary>
	public static class R
	{
		/// <summary>
		/// The text stored under the key, or the key itself when there is none.
		/// </summary>
		public static string SouceGet(string key)
		{
			return NSBundle.MainBundle.LocalizedString(key, key, null);
		}
	}
}
