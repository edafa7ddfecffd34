/*
 * Ways to group jobs: service date, suburb, route number, scheduled or window time.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobGroupByMethod
	{
		ServiceDate,
		Suburb,
		RouteNr,
		ScheduledTime,
		WindowTime
	}
}
