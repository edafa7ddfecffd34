/*
 * Checklist kinds with fixed values: start of run 0, end 1, job 2.
 */
namespace Dalvaria.WasteOnBoard.Model.Checklist
{
	public enum CheckListType
	{
		StartRunCheckList = 0,
		EndRunCheckList = 1,
		JobCheckList = 2,
	}
}
