/*
 * Navigation turn kinds, from slight to sharp, plus combined turns and None.
 */
namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	public enum TurnDirection
	{
		SlightLeft,
		Left,
		SharpLeft,

		SlightRight,
		Right,
		SharpRight,

		Straight,
		UTurn,

		LeftThenRight,
		RightThenLeft,

		None
	}
}
