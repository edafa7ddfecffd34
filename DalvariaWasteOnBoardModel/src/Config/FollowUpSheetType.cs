/*
 * Follow-up sheet setting: NA (0), NonRequired or Required.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum FollowUpSheetType
	{
		NA,
		NonRequired,
		Required
	}
}
