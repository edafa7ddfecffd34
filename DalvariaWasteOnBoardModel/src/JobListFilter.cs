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
        /// The jobs are listed by route and combined by site, finished ones too; filter is the
        /// job state filter to start with (a JobStateFilter value; -1: all jobs).
        /// </summary>
        public JobListFilter(int filter = -1)
        {
            _groupBy = JobGroupByMethod.RouteNr;
            _aggregateByJobSite = true;
            _showCompletedJobs = true;
            _showFailedJobs = true;
            _currentStateFilter = filter < 0 ? JobStateFilter.All : (JobStateFilter)filter;
        }

        public bool ShowInVisible
        {
            get { return _showNotVisible; }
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
            get { return _groupBy; }
            set
            {
                _groupBy = value;
                OnChanged();
            }
        }

        public bool AggregateByJobSite
        {
            get { return _aggregateByJobSite; }
            set
            {
                _aggregateByJobSite = value;
                OnChanged();
            }
        }

        public bool ShowCompletedJobs
        {
            get { return _showCompletedJobs; }
            set
            {
                _showCompletedJobs = value;
                OnChanged();
            }
        }

        public bool ShowFailedJobs
        {
            get { return _showFailedJobs; }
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
        /// Whether the job is listed: the state filter chosen passes it (to do: not finished; new:
        /// an unread dispatcher change; modified: a dispatcher change; alert: an alert; settings:
        /// its status is one of those picked), and finished jobs show only where they are asked for.
        /// A job the dispatcher removed, reassigned or that was rejected is not listed.
        /// </summary>
        public bool Passes(Job job)
        {
            var status = job.JobStatus;
            if (status == JobStatus.RemovedByDispatcher || status == JobStatus.ReassignedToOtherTruck || status == JobStatus.Rejected || job.ReassignedToTruckNum != null)
                return false;
            if ((status == JobStatus.Completed && !_showCompletedJobs) || (status == JobStatus.Failed && !_showFailedJobs))
                return false;
            switch (_currentStateFilter)
            {
                case JobStateFilter.Todo:
                    return !_isFinished(job);
                case JobStateFilter.New:
                    return job.LastOperation != null && job.LastOperation.IsUnread;
                case JobStateFilter.Modified:
                    return job.LastOperation != null;
                case JobStateFilter.Alert:
                    return job.HasAlert;
                case JobStateFilter.Custom:
                    return _jobStateFilter != null && _jobStateFilter.Contains(status);
                default:
                    return true;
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
            get { return _currentStateFilter; }
            set
            {
                _currentStateFilter = value;
                OnChanged();
            }
        }
    }
}
