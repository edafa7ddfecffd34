/*
 * Disposal location kind: undefined at 0, external or internal.
 */
namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	public enum LocationType
	{
		Undefined = 0,
		External = 1,
		Internal = 2
	}
}
