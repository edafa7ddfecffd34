/*
 * Job site groupings: Rescheduled (0), RingIn, then date, suburb, route number and times.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobSiteGroupByTypes
	{
		Rescheduled,
		RingIn,
		Date,
		Suburb,
		RouteNr,
		ScheduledTime,
		WindowTime
	}
}
