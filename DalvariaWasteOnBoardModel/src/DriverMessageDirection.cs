/*
 * Direction of a driver message: Incoming (0) or Outgoing.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum DriverMessageDirection
	{
		Incoming,
		Outgoing
	}
}
