/*
 * Application kinds, from Residential (0) through Bulk, Liquid, Graffiti and Manhole.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum ApplicationType
	{
		Residential,
		Regular,
		Bulk,
		Liquid,
		Graffiti,
		Manhole
	}
}
