using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Carries the job the driver selected.
	/// </summary>
	public class JobSelectedEventArgs : EventArgs
	{
		public JobSelectedEventArgs(Job selectedJob)
		{
		}
	}
}
