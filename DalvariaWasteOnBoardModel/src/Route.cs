/*
 * Holds the state of one route for serialization: identifying XML attributes, lifecycle state,
 * vehicle meter readings, times, jobs, container exchanges and Google route legs. Most members
 * only store values. The computed ones read the stored collections: IsEndPoint checks the last
 * job, CurrentContainerExchange picks from ContainerExchanges, and DistanceInKm sums the
 * GoogleRoute distances in WayPoints. Jobs, TipSites and JobSections are created with the object,
 * while ContainerExchanges, InfoLines and WayPoints stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Service.Google;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Util;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;


namespace Dalvaria.WasteOnBoard.Model
{
    [Serializable]
    public class Route
    {
        /// <summary>
        /// A new Route starts as NotStarted, because _currentState has no initializer and
        /// NotStarted is the enum's zero value.
        /// </summary>
        public enum RouteState
        {
            [SREnumDescription("Not started")]
            NotStarted,
            [SREnumDescription("Started")]
            Started,
            [SREnumDescription("Finished")]
            Finished,
            [SREnumDescription("Cancelled")]
            Cancelled,
        }

        public Route()
        {
        }

        /// <summary>
        /// Number, SessionKey and ShiftNumber are public fields written as XML attributes with
        /// these lowercase names, not as child elements.
        /// </summary>
        [XmlAttribute("number")]
        public string Number;
        [XmlAttribute("sessionKey")]
        public string SessionKey;
        [XmlAttribute("shiftNumber")]
        public string ShiftNumber;

        public int RouteUniqueId{get; set;}

        public bool IsDummyRoute
        {
            get; set;
        }

        public string DisplayName
        {
            get; set;
        }

        public DateTime? ModifiedDate
        {
            get; set;
        }

        public RouteState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        private RouteState _currentState;

        /// <summary>
        /// TipSites and JobSections expose lists created with the Route and have no setter, so
        /// callers add to or clear the same list and never see null.
        /// </summary>
        private List<TipSite> m_tipSites = new List<TipSite>();
        public List<TipSite> TipSites => m_tipSites;
        

        private List<JobSection> m_jobSections = new List<JobSection>();
        public List<JobSection> JobSections => m_jobSections;
        /// <summary>
        /// The route's jobs, in route order.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Job> Jobs { get; } = new List<Job>();
        public int? EndOdoMeter { get; set; }
        /// <summary>The odometer and hour meter of the vehicle when this run was last used, and its registration.</summary>
        public int? OdoMeter { get; set; }
        public int? HourMeter { get; set; }
        public string Registration { get; set; }
        public int? PreDrivenRouteId { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// True only for Finished; a Cancelled route reports false here.
        /// </summary>
        public bool IsFinished => CurrentState == RouteState.Finished;
        public BoardComputerDialog.Type RouteType { get; set; }
        public List<string> WasteFlowNumbers 
        {
            get;
        }
        public LocationType InternalDisposal
        {
            get; set;
        }
        public List<string> InfoLines
        {
            get; set;
        }
        public List<ContainerExchange> ContainerExchanges
        {
            get; set;
        }
        /// <summary>
        /// When the driver started and finished the route; null until then.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// The tip site the route shows, looked up from its tip sites.
        /// </summary>
        public TipSite TipSite { get; set; }
        public DateTime? StartTimeEvacuation
        {
            get; set;
        }

        public DateTime? EndTimeEvacuation
        {
            get; set;
        }

        public int? AmountOfEvacuation
        {
            get; set;
        }
        public Dictionary<string, EbaInfo> EbaDocuments;

        private ContainerExchange LastExchange => ContainerExchanges?.LastOrDefault();
        /// <summary>
        /// Picks the last exchange whose StartMeter is set and skips later ones without it. For
        /// exchanges A (StartMeter 100) then B (null) it returns A. It gives null when
        /// ContainerExchanges is null or no entry has a StartMeter.
        /// </summary>
        public ContainerExchange CurrentContainerExchange => ContainerExchanges?.LastOrDefault(x => x.StartMeter != null);
        /// <summary>
        /// The truck is at the route's end point once the route's last job is the selected one.
        /// </summary>
        public bool IsEndPoint => Jobs.Count > 0 && Jobs[Jobs.Count - 1].IsSelected;
        public Dictionary<string, GoogleRoute> WayPoints
        {
            get { return _wayPoints; }
            set { _wayPoints = value; }
        }
        /// <summary>
        /// Adds up Distance over WayPoints entries whose value is not null. For {a: 2.5, b: null,
        /// c: 1.0} it gives 3.5, and a null WayPoints gives 0.
        /// </summary>
        public double DistanceInKm => WayPoints?.Where(x => x.Value != null).Sum(x => x.Value.Distance) ?? 0D;

        private Dictionary<string, GoogleRoute> _wayPoints;
    }
}
