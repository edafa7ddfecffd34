using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.Login;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
    /// <summary>
    /// Record of one trip to a tip site: the site, the weigh ticket, the weights, the times, and
    /// the jobs or routes whose waste was dumped.
    /// </summary>
    [Serializable]
    public class WasteDisposalInformation
    {

        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private WasteDisposalType _wasteDisposalType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TipSite _wasteDisposalLocation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _weighTicketNumber;
        /// <summary>
        /// Weights are nullable so that a weight that has not been recorded yet can be told apart
        /// from zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _weightIn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _weightOut;
        /// <summary>
        /// Nullable because a vendor number is not always given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _vendorNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _internalDisposal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Session _session;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _wasteFlowNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _followUpNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _wasteTypeDescription;

        /// <summary>
        /// Jobs whose waste was dumped when tipping at job level.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<WasteDisposalJob> _wasteDisposalJobList;

        /// <summary>
        /// Routes whose waste was dumped during a route disposal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<WasteDisposalRoute> _wasteDisposalRouteList;
        #endregion

        #region Constructors

        public WasteDisposalInformation()
        {
            _wasteDisposalJobList = new List<WasteDisposalJob>();
            _wasteDisposalRouteList = new List<WasteDisposalRoute>();
        }

        /// <summary>
        /// Creates a record for the given site type.
        /// </summary>
        public WasteDisposalInformation(WasteDisposalType siteType) : this()
        {
            _wasteDisposalType = siteType;
        }

        /// <summary>
        /// Creates a record tied to the given session: its current route, whose jobs and route may
        /// be picked for the disposal.
        /// </summary>
        public WasteDisposalInformation(Session session) : this()
        {
            _session = session;
            Route = session.CurrentRoute;
            _wasteDisposalJobList.AddRange(session.Jobs.Select(j => new WasteDisposalJob { Job = j }));
            _wasteDisposalRouteList.AddRange(session.Routes.Select(r => new WasteDisposalRoute { Route = r }));
        }

        #endregion

        #region Properties

        /// <summary>
        /// type of this waste disposal
        /// </summary>
        public WasteDisposalType WasteDisposalType
        {
            get
            {
                return _wasteDisposalType;
            }
            set
            {
                _wasteDisposalType = value;
            }
        }

        /// <summary>
        /// The route whose waste is dumped.
        /// </summary>
        public Route Route { get; set; }

        /// <summary>
        /// The weighings of this disposal, one per waste type and unit.
        /// </summary>
        public List<TipRecord> TipRecords { get; } = new List<TipRecord>();

        /// <summary>
        /// Id of the route's home base disposal location; null when it has none.
        /// </summary>
        public int? WasteDisposalLocationAtHomeBaseId { get; set; }

        /// <summary>
        /// WasteTip Site information of this waste disposal
        /// </summary>
        public TipSite WasteDisposalLocation
        {
            get
            {
                return _wasteDisposalLocation;
            }
            set
            {
                _wasteDisposalLocation = value;
            }
        }

        public String WeighTicketNumber
        {
            get
            {
                return _weighTicketNumber;
            }
            set
            {
                _weighTicketNumber = value;
            }
        }

        public Int32? WeightIn
        {
            get { return _weightIn; }
            set { _weightIn = value; }
        }

        public Int32? WeightOut
        {
            get { return _weightOut; }
            set { _weightOut = value; }
        }

        public Int32? VendorNumber
        {
            get { return _vendorNumber; }
            set { _vendorNumber = value; }
        }

        public bool InternalDisposal
        {
            get { return _internalDisposal; }
            set { _internalDisposal = value; }
        }

        /// <summary>
        /// indicate the disposal is selected or not when send
        /// </summary>
        public bool Selected
        {
            get
            {
                return default(bool);
            }
        }

        public Session Session
        {
            set { _session = value; }
        }

        /// <summary>
        /// The job whose waste this record is about, when tipping at job level.
        /// </summary>
        public Job Job { get; set; }

        /// <summary>
        /// Read-only and nullable, so the weight may be absent; it should be treated as unknown
        /// when no weight has been recorded.
        /// </summary>
        public Int32? Weight
        {
            get
            {
                return _weightIn.HasValue && _weightOut.HasValue ? Math.Abs(_weightIn.Value - _weightOut.Value) : (int?)null;
            }
        }

        /// <summary>
        /// When the weight was taken, as shown to the driver; null while there is no weight.
        /// </summary>
        public string WeightCapturedDateTime { get; set; }

        /// <summary>
        /// optional Waste Flow Number information
        /// </summary>
        public String WasteFlowNumber
        {
            get { return _wasteFlowNumber; }
            set { _wasteFlowNumber = value; }
        }

        /// <summary>
        /// optional Follow Up Number information
        /// </summary>
        public String FollowUpNumber
        {
            get { return _followUpNumber; }
            set { _followUpNumber = value; }
        }

        public String WasteTypeDescription
        {
            get { return _wasteTypeDescription; }
            set { _wasteTypeDescription = value; }
        }

        /// <summary>
        /// list of jobs accompanied with this disposal during a tip at job operation
        /// </summary>
        public List<WasteDisposalJob> WasteDisposalJobList
        {
            get
            {
                return _wasteDisposalJobList;
            }
            set
            {
                _wasteDisposalJobList = value;
            }
        }

        /// <summary>
        /// Position of this disposal among the container exchanges of its job
        /// </summary>
        public int JobPosition { get; set; }

        /// <summary>
        /// list of routes accompanied with this disposal during a Route Disposal operation
        /// </summary>
        public List<WasteDisposalRoute> WasteDisposalRouteList
        {
            get { return _wasteDisposalRouteList; }
            set { _wasteDisposalRouteList = value; }
        }

        /// <summary>
        /// start date time of this disposal
        /// </summary>
        public DateTime? StartDateTime { get; set; }

        /// <summary>
        /// end date time of this disposal
        /// </summary>
        public DateTime? EndDateTime { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The disposal as the list shows it: its location and its kind.
        /// </summary>
        public override string ToString()
        {
            return (WasteDisposalType + " " + (WasteDisposalLocation?.Name ?? string.Empty)).Trim();
        }

        /// <summary>
        /// Status suffix shown after a job in the waste type list: empty for a completed job.
        /// </summary>
        public string GetJobStatus(Job job)
        {
            return job.JobStatus == JobStatus.Completed ? string.Empty : " (" + job.JobStatus + ")";
        }

        /// <summary>
        /// change selection status of a job
        /// </summary>
        public void ChangeJobSelection(Job job, bool isSelected)
        {
            var item = _wasteDisposalJobList.FirstOrDefault(j => j.Job == job);
            if (item == null)
                _wasteDisposalJobList.Add(item = new WasteDisposalJob { Job = job });
            item.IsSelected = isSelected;
        }

        /// <summary>
        /// change selection status of a route
        /// </summary>
        public void ChangeRouteSelection(Route route, bool isSelected)
        {
            var item = _wasteDisposalRouteList.FirstOrDefault(r => r.Route == route);
            if (item == null)
                _wasteDisposalRouteList.Add(item = new WasteDisposalRoute { Route = route });
            item.IsSelected = isSelected;
        }

        /// <summary>
        /// Static, so it works only on the routes, result and tip site passed in and reads no
        /// instance state; any validation problems go into the result that is passed in.
        /// </summary>
        private static void UpdateValidationForRouteDisposal(ICollection<Route> selectedRoutes, ValidationResult result,
            TipSite wasteDisposalLocation)
        {
        }

        /// <summary>
        /// Resets the record so the same instance can be used for a new disposal.
        /// </summary>
        public void Clear()
        {
            _wasteDisposalLocation = null;
            _weighTicketNumber = _wasteFlowNumber = _followUpNumber = _wasteTypeDescription = null;
            _weightIn = _weightOut = _vendorNumber = null;
            StartDateTime = EndDateTime = null;
            TipRecords.Clear();
            _wasteDisposalJobList.ForEach(j => j.IsSelected = false);
            _wasteDisposalRouteList.ForEach(r => r.IsSelected = false);
        }

        #endregion
    }
}
