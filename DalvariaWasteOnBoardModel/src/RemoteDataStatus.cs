/*
 * Remote data transfer states: NotReady (0), Transferring, Completed, Failed.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum RemoteDataStatus
	{
		NotReady,
		Transferring,
		Completed,
		Failed
	}
}
