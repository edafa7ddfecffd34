/*
 * Job filter choices with explicit values out of order; Custom is 1000, shown as Settings.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobStateFilter
	{
		[SREnumDescription("To do")]
		Todo = 0,

		[SREnumDescription("All")]
		All = 1,

		[SREnumDescription("Modified")]
		Modified = 3,

		[SREnumDescription("Settings")]
		Custom = 1000,

		[SREnumDescription("New")]
		New = 2,

		[SREnumDescription("Alert")]
		Alert = 5
	}
}
