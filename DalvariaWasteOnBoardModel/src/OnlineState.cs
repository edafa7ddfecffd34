/*
 * Connection states: Offline (0), Connecting, Online; ISessionDal.IsOnline returns one.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum OnlineState
	{
		Offline,
		Connecting,
		Online
	}
}
