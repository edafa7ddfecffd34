/*
 * Disposal sites allowed: ExternalOnly (0), InternalAndExternal, InternalFullAndExternal.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum InternDisposal
	{
		ExternalOnly,
		InternalAndExternal,
		InternalFullAndExternal,
	}
}
