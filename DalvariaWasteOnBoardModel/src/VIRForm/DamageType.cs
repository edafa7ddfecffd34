/*
 * Whether damage concerns the vehicle or the trailer, numbered from 1.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	public enum DamageType
	{
		[SREnumDescription("Internal")]
		Vehicle = 1,
		[SREnumDescription("Internal")]
		Trailer = 2
	}
}
