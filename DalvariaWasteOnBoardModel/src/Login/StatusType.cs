/*
 * Kinds of status message, from warning and information to inactive.
 */
namespace Dalvaria.WasteOnBoard.Model.Login
{
	public enum StatusType
	{
		Warning,
		Information,
		License,
		Error,
		Update,
		Inactive
	}
}
