/*
 * Kinds of job log entry: local or remote event, note, voice, picture.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobLogActivityType
	{
		LocalEvent,
		RemoteEvent,
		Note,
		Voice,
		Picture
	}
}
