namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// Names the use of an alert; an alert shown for a use is kept (see UIAlertStrongReferences)
	/// under it while it is up.
	/// </summary>
	public enum AlertType
	{
	}
}
