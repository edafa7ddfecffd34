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
			SelectedJob = selectedJob;
		}

		/// <summary>
		/// The job and the view it was selected in (the map, a list...).
		/// </summary>
		public JobSelectedEventArgs(Job selectedJob, object source) : this(selectedJob)
		{
			Source = source;
		}

		public Job SelectedJob { get; private set; }

		public object Source { get; private set; }
	}
}
