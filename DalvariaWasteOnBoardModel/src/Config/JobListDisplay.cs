/*
 * Job list layouts: Regular (0), AddressName or Disposal.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum JobListDisplay
	{
		Regular,
		AddressName,
		Disposal
	}
}
