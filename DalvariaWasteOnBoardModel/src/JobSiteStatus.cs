/*
 * Summary states of a job site, NotFinished at zero, judged across its jobs.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public enum JobSiteStatus
	{
		NotFinished,
		AnyJobFailed,
		AnyJobAlert,
		AnyJobPaused,
		AllJobCompleted,
		AllJobRemovedOrPending,
		Selected,
		AllJobPending,
		AnyJobNotChanged
	}
}
