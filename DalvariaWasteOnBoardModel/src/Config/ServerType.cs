/*
 * Server kinds, ClearAfvalris (0) and Mom, each tagged with a description text.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	using Dalvaria.WasteOnBoard.Util;

	public enum ServerType
	{
		[SREnumDescription("Conventional")]
		ClearAfvalris,

		[SREnumDescription("MOM-Server")]
		Mom
	}
}
