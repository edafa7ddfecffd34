namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Validation result severity: Error (0) or Warning.
	/// </summary>
	public enum ValidationResultType
	{
		Error,
		Warning
	}
}
