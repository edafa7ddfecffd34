namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// The sections of the code selection table: the custom entry, then the predefined codes.
	/// </summary>
	public enum TableSectionType
	{
		Custom,
		Predifined
	}
}
