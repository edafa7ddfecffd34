using System.Timers;

namespace Dalvaria.WasteOnBoard.Util.Helpers
{
	public static class TimerExtension
	{
	    /// <summary>
	    /// Restarts the given timer.
	    /// </summary>
	    public static void Reset(this Timer timer)
		{
		}

        /// <summary>
        /// Async void: callers cannot await it, and exceptions are not returned to them.
        /// </summary>
        public static async void Reset(this Timer timer, int delay)
        {

        }
	}
}
