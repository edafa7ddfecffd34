namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>Whether the session's jobs are being prepared (before the run) or collected.</summary>
	public enum PrepareOrCollectionMode
	{
		Prepare,
		Collection
	}
}
