/*
 * Operation errors: None (0), or refusals to modify or remove jobs in certain states.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum OperationError
	{
		None,
		ErrorCannotModifyFinishedJob,
		ErrorCannotRemoveNonexistentJob,
		ErrorCannotRemoveCompletedJob,
		ErrorCannotRemoveFailedJob
	}
}
