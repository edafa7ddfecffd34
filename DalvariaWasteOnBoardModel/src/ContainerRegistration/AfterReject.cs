/*
 * Marks a container registration as first (0) or repeated after a rejection.
 */
namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	public enum AfterReject
	{
		FirstTime,
		AfterReject
	}
}
