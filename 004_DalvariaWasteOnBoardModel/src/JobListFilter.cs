using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// Job list display options. Every setter except ShowInVisible raises Changed, even when the
    /// value is unchanged.
    /// </summary>
    [Serializable]
    public class JobListFilter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showNotVisible;
        private JobGroupByMethod _groupBy;
        private bool _aggregateByJobSite;
        private bool _showCompletedJobs;
        private bool _showFailedJobs;
        private List<JobStatus> _jobStateFilter;

        private JobStateFilter _currentStateFilter;

        /// <summary>
        /// The filter argument is ignored, so every option starts at its default.
        /// </summary>
        public JobListFilter(int filter = -1)
        {
        }

        public bool ShowInVisible
        {
            set
            {
                _showNotVisible = value;
            }
        }

        [field: NonSerialized]
        public event EventHandler Changed;
        private void OnChanged()
        {
            EventHandler h = Changed;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// The three predicates split job statuses without overlap: NotStarted, finished (Failed or
        /// Completed), and every other status counts as in progress.
        /// </summary>
        private static Func<Job, bool> _isNotStarted = x => x.JobStatus == JobStatus.NotStarted;
        private static Func<Job, bool> _isFinished = x => x.JobStatus == JobStatus.Failed || x.JobStatus == JobStatus.Completed;
        private static Func<Job, bool> _isInProgress = x => x.JobStatus != JobStatus.Failed && x.JobStatus != JobStatus.Completed && x.JobStatus != JobStatus.NotStarted;

        public JobGroupByMethod GroupBy
        {
            set
            {
                _groupBy = value;
                OnChanged();
            }
        }

        public bool AggregateByJobSite
        {
            set
            {
                _aggregateByJobSite = value;
                OnChanged();
            }
        }

        public bool ShowCompletedJobs
        {
            set
            {
                _showCompletedJobs = value;
                OnChanged();
            }
        }

        public bool ShowFailedJobs
        {
            set
            {
                _showFailedJobs = value;
                OnChanged();
            }
        }

        public List<JobStatus> JobStateFilterList
        {
            get { return _jobStateFilter; }
            set
            {
                _jobStateFilter = value;
                OnChanged();
            }
        }

       

        /// <summary>
        /// The route of the next job, empty when there is none.
        /// </summary>
        public string CurrentRoute { get; set; }

        /// <summary>
        /// Applies the filter again: listeners rebuild the job list.
        /// </summary>
        public void UpdateJobListByFilter()
        {
            OnChanged();
        }

        public JobStateFilter CurrentStateFilter
        {
            set
            {
                _currentStateFilter = value;
                OnChanged();
            }
        }
    }
}
