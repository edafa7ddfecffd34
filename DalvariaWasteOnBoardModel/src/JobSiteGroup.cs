using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using XmlSerializer = System.Xml.Serialization.XmlSerializer;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    [Serializable]
    public partial class JobSiteGroup : IComparable<JobSiteGroup>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _routeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _detail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _tag;
        private JobSiteCollection _jobSites;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private JobSiteGroupByTypes _groupBy;

        /// <summary>
        /// The grouping mode is fixed at construction; the group starts with no sites.
        /// </summary>
        public JobSiteGroup(JobSiteGroupByTypes groupBy)
        {
            _groupBy = groupBy;
            _jobSites = new JobSiteCollection();
        }

        public int RouteId
        {
            get
            {
                return _routeId;
            }
            set
            {
                _routeId = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        public JobSiteCollection JobSites
        {
            get
            {
                return _jobSites;
            }
        }

        public DateTime Date { get; set; }

        /// <summary>
        /// Groups follow the order of their grouping types, then their route, then their name.
        /// </summary>
        public int CompareTo(JobSiteGroup other)
        {
            if (other == null)
                return 1;

            int result = _groupBy.CompareTo(other._groupBy);
            if (result == 0)
                result = _routeId.CompareTo(other._routeId);
            if (result == 0)
                result = string.Compare(_name, other._name, StringComparison.CurrentCulture);
            return result;
        }

        /// <summary>
        /// Folds every site of the group.
        /// </summary>
        public void Collapse()
        {
            if (_jobSites == null)
                return;
            foreach (var site in _jobSites)
                site.Expanded = false;
        }

        /// <summary>
        /// When the truck set off for the group's sites; null until set.
        /// </summary>
        public DateTime? EnRouteAt { get; set; }

        /// <summary>
        /// The earliest start (local time) of the group's jobs, or null when none has started.
        /// </summary>
        public DateTime? ArrivedSiteAt
        {
            get
            {
                var started = _jobSites.SelectMany(s => s.Jobs).Where(j => j.Extra != null && j.Extra.ActualStartTime != default(DateTime)).ToList();
                return started.Count == 0 ? (DateTime?)null : started.Min(j => j.Extra.ActualStartTime);
            }
        }

        /// <summary>
        /// The last end (local time) of the group's jobs once every one is completed or failed, else null.
        /// </summary>
        public DateTime? LeftSiteAt
        {
            get
            {
                var jobs = _jobSites.SelectMany(s => s.Jobs).ToList();
                if (jobs.Count == 0 || jobs.Any(j => j.JobStatus != JobStatus.Completed && j.JobStatus != JobStatus.Failed))
                    return null;
                return jobs.Max(j => j.Extra == null ? default(DateTime) : j.Extra.ActualEndTime);
            }
        }

        public JobSiteGroupByTypes GroupBy
        {
            get
            {
                return _groupBy;
            }
            private set
            {
                _groupBy = value;
            }
        }
    }
}
