/*
 * Scanner in use: None (0) or one of three scanner kinds.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum ScannerType
	{
		None,
		SocketMobileBarCode,
		GrabbaRFID,
		CameraZBar
	}
}
