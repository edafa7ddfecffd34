/*
 * Notification sound choices: None at zero, then four named sounds.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum NotificationSound
	{
		None,
		Connection,
		Message,
		Notification,
		TextTone,
	}
}
