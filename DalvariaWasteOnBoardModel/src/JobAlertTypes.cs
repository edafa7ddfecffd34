/*
 * Job alert kinds: Normal (0), Rescheduled, DoNotService.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobAlertTypes
	{
		Normal,
		Rescheduled,
		DoNotService
	}
}
