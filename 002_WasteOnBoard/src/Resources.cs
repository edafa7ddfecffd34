using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
	/// <summary>
	/// The app's texts by id: an id is the key of the string in the bundle's Localizable.strings.
	/// </summary>
	static class Resources
	{
		public static string GetString(string id)
		{
			return R.SouceGet(id);
		}

		public static class Ids
		{
			public static class Common
			{
				public const string Details = "Details";
			}
		}
	}
}
