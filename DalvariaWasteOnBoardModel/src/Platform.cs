/*
 * Platforms: Windows (0), WindowsPhone, iOS, Android.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum Platform
	{
		Windows,
		WindowsPhone,
		iOS,
		Android
	}
}
