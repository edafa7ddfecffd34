using System;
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
        /// The grouping mode is fixed at construction. JobSites is never assigned here, so it stays
        /// null unless it is set elsewhere in this partial class.
        /// </summary>
        public JobSiteGroup(JobSiteGroupByTypes groupBy)
        {
            _groupBy = groupBy;
        }

        public int RouteId
        {
            set
            {
                _routeId = value;
            }
        }

        public string Name
        {
            set
            {
                _name = value;
            }
        }

        public string Detail
        {
            set
            {
                _detail = value;
            }
        }

        public object Tag
        {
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

        public DateTime Date
        {
            set
            {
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
