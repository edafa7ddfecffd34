namespace WasteOnBoard
{
	/// <summary>
	/// Glyphs of the FontAwesome icon font, set as button titles with the font "FontAwesome".
	/// </summary>
	public static class FontAwesomeIcons
	{
		public const string fa_chevron_down = "\uf078";
	}
}
