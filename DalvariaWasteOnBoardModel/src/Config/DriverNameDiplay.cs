/*
 * How a driver is shown: code and name (zero default), code only, or name only.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum DriverNameDiplay
	{
		CodeAndName,
		CodeOnly,
		NameOnly
	}
}
