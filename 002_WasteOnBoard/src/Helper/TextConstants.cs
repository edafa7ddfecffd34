using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
	/// <summary>
	/// The app's texts by key, from the string resources (R).
	/// </summary>
	public static class TextConstants
	{
		/// <summary>
		/// Texts used as labels; each is its own key, so it shows as it is when no translation holds it.
		/// </summary>
		public static class Label
		{
			public const string Cancel = "Cancel";
			public const string Done = "Done";
			public const string GpsAlreadyMove = "The truck is moving. Continue anyway?";
			public const string New = "New";
			public const string No = "No";
			public const string No_ClientNumber = "No client number";
			public const string No_Name = "No name";
			public const string Pending = "Pending";
			public const string Truck = "Truck";
			public const string Warning = "Warning";
			public const string Yes = "Yes";
		}

		public static string GetText(string key)
		{
			return R.SouceGet(key);
		}

		public static string GetFormattedText(string key, object[] args)
		{
			return string.Format(GetText(key), args);
		}
	}
}
