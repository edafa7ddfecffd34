/*
 * Session transport kinds: Http (0) or Soap.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum SessionType
	{
		Http,
		Soap
	}
}
