/*
 * States a job address can be in, each tagged with an SREnumDescription text.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Dorbeno
{
	public enum JobAddressState
	{
		[SREnumDescription("Init")]
		Init = 0x0,
		[SREnumDescription("Reported")]
		Reported = 0x1,
		[SREnumDescription("Selected")]
		Selected = 0x2,
	}
}
