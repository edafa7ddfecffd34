/*
 * Lists an activity's states: Unknown (0), Created, Started, then Ended.
 */
namespace Dalvaria.WasteOnBoard.Model.Activity
{
	public enum ActivityState
	{
		Unknown,
		Created,
		Started,
		Ended
	}
}
