using Foundation;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// The string tables (&lt;name&gt;.strings in the language folders) texts are looked up in.
	/// </summary>
	enum LocTableNames
	{
		UIStrings
	}

	static class LocalizeExtensions
	{
		/// <summary>
		/// The text's translation in the table, or the text itself when it has none.
		/// </summary>
		public static string Localize (this string text, LocTableNames table)
		{
			return text == null ? null : NSBundle.MainBundle.LocalizedString (text, text, table.ToString ());
		}
	}
}
