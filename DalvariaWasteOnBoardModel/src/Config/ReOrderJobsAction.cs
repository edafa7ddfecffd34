/*
 * Job reordering: Off or On, each optionally with new jobs on top, or Dispatcher.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum ReOrderJobsAction
	{
		Off,
		OffNewJobsOnTop,
		On,
		OnNewJobsOnTop,
		Dispatcher
	}
}
