namespace Dalvaria.WasteOnBoard.iPhone
{
	/// <summary>
	/// An action the iPhone job detail screen runs on its job when it appears next.
	/// </summary>
	public enum JobDetailControllerAction
	{
		None,
		ReassignJob,
		CompleteJob,
		FailJob,
		CopyJob
	}
}
