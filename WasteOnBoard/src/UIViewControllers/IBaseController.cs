using System.ComponentModel;

namespace WasteOnBoard
{
	/// <summary>
	/// A screen that asks before it opens for a driver without the right; setting Cancel keeps it open anyway.
	/// </summary>
	public interface IBaseController
	{
		event CancelEventHandler UnauthorizedAccess;
	}
}
