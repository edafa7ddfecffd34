/*
 * Ways to group waste disposals: by time, waste type or location.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	public enum WasteDisposalGroupingType
	{
		[SREnumDescription("Time")]
		Time = 0,
		[SREnumDescription("Wastetype")]
		Wastetype = 1,
		[SREnumDescription("Location")]
		Location = 2
	}
}
