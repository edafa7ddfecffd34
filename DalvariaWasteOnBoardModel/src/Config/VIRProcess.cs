/*
 * VIR process: basic or enhanced, with start only or with start and end.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum VIRProcess
	{
		BasicStartOnly,
		BasicStartAndEnd,
		EnhancedStartOnly,
		EnhancedStartAndEnd
	}
}
