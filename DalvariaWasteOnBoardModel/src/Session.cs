using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;
using System.ComponentModel;
using System.Text;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.Model
{
    public partial class Session : IDisposable
    {
        #region Nonserialized Members

        [NonSerialized]
        private bool m_eventInited;

        [NonSerialized]
        private bool m_resumeCalled;

        [NonSerialized]
        private Session m_unfinishedPrevSession;

        public bool IsStandalone;

        [NonSerialized]
        private ISessionDal m_sessionDal;

        [NonSerialized]
        private AutoRetryOperation m_loginAutoRetry;

        #endregion Nonserialized Members

        #region Private Members

        // Truck's general information
        private CompanyInfo m_companyInfo;

        // Key attributes of a session
        private bool m_isRunStarted;

        private DriversTeamModel m_driversTeam;

        // Some basic info from the Login form...
        public string TruckPlateNumber;

        private int m_endOdometer;

        private bool m_truckNotEmpty;

        private string m_key;

        // Code lists
        private List<Depot> m_depots = new List<Depot>();

        private List<FuelStation> m_fuelStations = new List<FuelStation>();

        private FuelStopRecordCollection m_fuelStopRecords;

        private List<Route> m_routes = new List<Route>();

        private BinManager m_binManager;

        // Jobs of current route
        private int m_nextJobNumber;

        private JobCollection m_jobs;

        [NonSerialized]
        private Job m_selectedJob;

        private int m_remoteUpdateUnreadCount;

        // List of the current jobs groupby Customer(Site)
        [NonSerialized]
        private List<JobSiteGroup> m_jobSiteGroups;

        [NonSerialized]
        private bool m_jobSitesInited;

        private JobOperationCollection m_invalidJobOperations;

        private JobListFilter m_jobListFilter;

        private VehicleDefects m_vehicleDefects;

        private List<Code> m_driverMessageCodes;

        private List<Code> m_errorCodes;

        private List<Code> m_failureCodes;

        private List<List<Code>> m_actionCodes;

        private List<Code> m_jobNoteCodes;

        private List<Code> m_driverCommentCodes;

        private List<Code> m_binTypes;

        private List<Code> m_wasteTypes;
        private List<Code> m_materialCodes;

        private List<ServiceType> m_serviceTypes;

        private List<Code> m_states;

        private List<Code> m_checkListCode;

        private List<Code> m_binProportionCode;

        private List<Code> m_binMoreReasonCode;

        private List<Code> m_binLessReasonCode;

        private TipRecordCollection m_tipRecords;

        // Extra information for the Dashboard
        private FleetInfo m_fleetInfo;

        // Upgrade Info
        [NonSerialized]
        private UpgradeInfo m_upgradeInfo;

        private string m_attachmentDataPath;

        private int m_logOffFailedCount;

        private int m_logOffFailedMaxCount;

        private SessionStatus m_status;

        // Logging info
        private LocationData m_lastLocation;

        /// <summary>
        /// The last position the session took from the device (or was given).
        /// </summary>
        public LocationData LastLocation
        {
            get { return m_lastLocation; }
            set { m_lastLocation = value; }
        }

        /// <summary>
        /// Switches the device's location provider on, so fresh fixes arrive.
        /// </summary>
        public void TrackPos()
        {
            if (Device.LocationProvider != null)
                Device.LocationProvider.Enabled = true;
        }

        /// <summary>
        /// Takes the location provider's current fix, when it has one, as the last location and
        /// hands the last location (null when there never was one) to onPosition.
        /// </summary>
        public void UpdatePosition(Action<LocationData> onPosition)
        {
            var fix = Device.LocationProvider?.Location;
            if (fix != null && fix.IsValid)
                m_lastLocation = fix;
            onPosition(m_lastLocation);
        }

        /// <summary>
        /// Sends the position to the back office.
        /// </summary>
        public void UpdateLocation(LocationData position)
        {
            m_sessionDal.UpdateLocation(position);
        }

        /// <summary>
        /// True while messages for the back office still wait to be sent.
        /// </summary>
        public bool ProtocolWaiting
        {
            get { return m_sessionDal.UnsentMessageCount > 0; }
        }

        [NonSerialized]
        private JobFinder m_jobFinder;

        /// <summary>
        /// Kept with the session; a restored one recalculates and hooks up when it resumes.
        /// </summary>
        private SessionStatistics m_statistics;

        private int m_externalFileCount;

        private IFleetManagerSessionDal m_fleetManagerSessionDal;

        private bool? m_canReassignJob;

        [NonSerialized]
        private BackgroundWorker m_getTrucksWorker;

        private DriverMessageCollection m_driverMessages;

        //Checklist
        private List<CheckItemGroup> m_startRunChecklist;
        private List<CheckItemGroup> m_endRunChecklist;
        private List<CheckItemGroup> m_checklistGroups;
        private float m_totalWeightInKg;

        // Container Registration
        private ContainerRegistrationModel m_containerRegistration;

        private bool _virCompleted;

        private bool _teamChecked;

	    private readonly object _syncroot = new object();

        #endregion Private Members

        #region Constructors

        private Session()
        {
        }

        /// <summary>
        /// A new session talking to the backend through the DAL: empty job, tip, fuel stop and
        /// message lists, then the events hooked.
        /// </summary>
        public Session(ISessionDal dal)
        {
            m_sessionDal = dal;
            m_sessionDal.Session = this;
            m_jobs = new JobCollection();
            m_invalidJobOperations = new JobOperationCollection();
            m_tipRecords = new TipRecordCollection();
            m_fuelStopRecords = new FuelStopRecordCollection();
            m_binManager = new BinManager(this);
            m_driverMessages = new DriverMessageCollection();
            m_statistics = new SessionStatistics(this);
            m_vehicleDefects = new VehicleDefects(this);
            m_status = SessionStatus.Init;

            HookUpEvents();
        }

        /// <summary>
        /// A session for a driver already known (driver, PIN, truck and run date stored earlier).
        /// </summary>
        public Session(ISessionDal dal, DeviceLoginInfo loginInfo)
            : this(dal)
        {
            LoginInfo = loginInfo;
        }

        #endregion Constructors

        #region Public Properties

        public Configuration Configuration { get; set; }

        private void AddDebugChecklistGroup1()
        {
        }

        private void AddDebugChecklistGroup2()
        {
        }

        private string LogSource { get { return m_attachmentDataPath + "#" + m_key; } }

        #endregion Public Properties

        #region Event Handlers

        /// <summary>
        /// Runs after binary deserialization. Transient fields come back at their defaults, so they
        /// are reset explicitly before Resume and HookUpEvents rely on them.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_unfinishedPrevSession = null;
            m_selectedJob = null;
            m_jobSiteGroups = null;
            m_jobSitesInited = false;
            m_eventInited = false;
            m_resumeCalled = false;
            if (m_vehicleDefects != null)
                m_vehicleDefects.Session = this;

            // Upgrade from earlier version that didn't have a remoteupdatcount.
            if (m_remoteUpdateUnreadCount == default(int))
                m_remoteUpdateUnreadCount = NumRemoteUpdateUnread;

            // Mileage is not carried over from the stored session. It restarts at 0 and is rebuilt
            // by calibration.
            MileAge = 0.0;
        }

        /// <summary>
        /// Call once per instance. Every += here adds another handler, so calling it twice would
        /// double every notification. m_eventInited records that the hooks are in place.
        /// </summary>
        private void HookUpEvents()
        {
            this.UpdateRemoteUpdateUnreadCount();

            CreateLoginAutoRetry();

            // m_jobs and m_sessionDal must be non-null here. Unlike the team, tip, fuel and bin
            // members, they are not null-checked.
            m_jobs.CollectionUpdated += m_jobs_CollectionUpdated;
            m_jobs.ItemPropertyUpdated += m_jobs_ItemPropertyUpdated;
            this.m_sessionDal.StatusReport += m_sessionDal_StatusReport;
            this.m_sessionDal.JobRemoteUpdateRequested += HandleJobRemoteUpdateRequested;
            JobListFilter = m_jobListFilter ?? new JobListFilter(Configuration == null ? -1 : Configuration.JobStateFilter);
            if (m_sessionDal is IConnectionStatusSessionDal)
                ((IConnectionStatusSessionDal)m_sessionDal).ConnectionStatusChanged += m_sessionDal_ConnectionStatusChanged;
            this.InitCommonVirStartRun();

            if (m_driversTeam != null)
            {
                HookDriversTeamEvents();
            }

            if (m_tipRecords != null)
            {
                m_tipRecords.CollectionUpdated += HandleTipRecordsCollectionUpdated;
            }

            if (m_fuelStopRecords != null)
                m_fuelStopRecords.CollectionUpdated += HandleFuelStopsCollectionUpdated;

            if (m_binManager != null)
            {
                m_binManager.Session = this;
                m_binManager.BinMovementRecordAdded += HandleBinManagerhandleTrackingRecordAdded;
                m_binManager.BinMovementRecordRemoved += HandleBinManagerhandleTrackingRecordRemoved;
            }

            WasteDisposalModel.WasteDisposalStarting += WasteDisposalStarting;
            WasteDisposalModel.WasteDisposalEnding += WasteDisposalEnding;

            this.m_eventInited = true;
        }

        /// <summary>
        /// A retry operation runs once, so each log-on gets a new one; a try waits 5 to 15 seconds
        /// after a failed one.
        /// </summary>
        private void CreateLoginAutoRetry()
        {
            // The retry name is built from LogSource, so m_attachmentDataPath and m_key should be
            // set before this runs.
            m_loginAutoRetry = new AutoRetryOperation(this.LogSource + ": Try Login") { MinInterval = 5, MaxInterval = 15 };
            m_loginAutoRetry.DoWork += DoLogin;
            m_loginAutoRetry.BeforeNextRetry += m_loginAutoRetry_BeforeNextRetry;
            m_loginAutoRetry.Finished += m_loginAutoRetry_Finished;
        }

        /// <summary>
        /// Undoes HookUpEvents, so a disposed session no longer hears its jobs, DAL, team, tip,
        /// fuel and bin members.
        /// </summary>
        private void DetachEventHandlers()
        {
            if (!m_eventInited)
                return;

            m_loginAutoRetry.DoWork -= DoLogin;
            m_loginAutoRetry.BeforeNextRetry -= m_loginAutoRetry_BeforeNextRetry;
            m_loginAutoRetry.Finished -= m_loginAutoRetry_Finished;
            m_jobs.CollectionUpdated -= m_jobs_CollectionUpdated;
            m_jobs.ItemPropertyUpdated -= m_jobs_ItemPropertyUpdated;
            m_sessionDal.StatusReport -= m_sessionDal_StatusReport;
            m_sessionDal.JobRemoteUpdateRequested -= HandleJobRemoteUpdateRequested;
            if (m_sessionDal is IConnectionStatusSessionDal)
                ((IConnectionStatusSessionDal)m_sessionDal).ConnectionStatusChanged -= m_sessionDal_ConnectionStatusChanged;

            if (m_driversTeam != null)
            {
                m_driversTeam.DriverBreakEnding -= DriversTeam_DriverBreakEnding;
                m_driversTeam.DriverBreakStarting -= DriversTeam_DriverBreakStarting;
                m_driversTeam.TeamBreakEnding -= DriversTeam_TeamBreakEnding;
                m_driversTeam.TeamBreakStarting -= DriversTeam_TeamBreakStarting;
                m_driversTeam.CoDriverAdding -= DriversTeam_CoDriverAdding;
                m_driversTeam.CoDriverRemoving -= DriversTeam_CoDriverRemoving;
                m_driversTeam.DriverChanging -= DriversTeam_OnDriverChanging;
            }

            if (m_tipRecords != null)
                m_tipRecords.CollectionUpdated -= HandleTipRecordsCollectionUpdated;

            if (m_fuelStopRecords != null)
                m_fuelStopRecords.CollectionUpdated -= HandleFuelStopsCollectionUpdated;

            if (m_binManager != null)
            {
                m_binManager.BinMovementRecordAdded -= HandleBinManagerhandleTrackingRecordAdded;
                m_binManager.BinMovementRecordRemoved -= HandleBinManagerhandleTrackingRecordRemoved;
            }

            WasteDisposalModel.WasteDisposalStarting -= WasteDisposalStarting;
            WasteDisposalModel.WasteDisposalEnding -= WasteDisposalEnding;
            ContainerRegistration = null;

            m_eventInited = false;
        }

        /// <summary>
        /// At the start of a run the VIR counts as done only when a report with a valid entry is
        /// held.
        /// </summary>
        private void InitCommonVirStartRun()
        {
            _virCompleted = VirReport != null && VirReport.HasValidItems;
        }

        /// <summary>
        /// The reported VIR entries become the session's VIR report.
        /// </summary>
        private void CommitVir(BaseVir[] virs)
        {
            VirReport = new VirCollection(virs.ToList());
            _virCompleted = VirReport.HasValidItems;
        }

        /// <summary>
        /// Not idempotent. The DriversTeam setter and HookUpEvents both call this, so assigning a
        /// team and then hooking events subscribes twice. Handlers are never removed from a team
        /// that is replaced.
        /// </summary>
        private void HookDriversTeamEvents()
        {
            m_driversTeam.DriverBreakEnding += DriversTeam_DriverBreakEnding;
            m_driversTeam.DriverBreakStarting += DriversTeam_DriverBreakStarting;
            m_driversTeam.TeamBreakEnding += DriversTeam_TeamBreakEnding;
            m_driversTeam.TeamBreakStarting += DriversTeam_TeamBreakStarting;
            m_driversTeam.CoDriverAdding += DriversTeam_CoDriverAdding;
            m_driversTeam.CoDriverRemoving += DriversTeam_CoDriverRemoving;
            m_driversTeam.DriverChanging += DriversTeam_OnDriverChanging;
        }

        /// <summary>
        /// A bin's new movement goes to the back office, and the bins are sorted on and off board again.
        /// </summary>
        void HandleBinManagerhandleTrackingRecordAdded(object sender, BinMovementEventArgs e)
        {
            m_sessionDal.AddBinTrackingRecord(e.Bin, e.Movement);
            RenderBinsFromMovements();
        }

        /// <summary>
        /// async void: exceptions from USCheckSentences are not observable by the caller, and the
        /// method returns before the sentences are read.
        /// </summary>
        public async void StartRoute(Route route)
        {
            var strRemarks = new StringBuilder();

            foreach (var s in await this.WasteDisposalModel.USCheckSentences())
            {
                strRemarks.AppendLine(s);
            }

            // The check sentences are remarks on the start; the route starts with them.
            if (strRemarks.Length > 0)
                Logger.Info(LogSource, "Route {0} starts with remarks: {1}", route.Number, strRemarks);
            TryStartRoute(route);
        }

        /// <summary>
        /// Starts the driver's run at startTime; the start odometer, when one is given, goes to
        /// the back office with the start.
        /// </summary>
        public void StartRun(int? odometer, DateTime startTime)
        {
            RunStartTime = startTime;
            if (odometer.HasValue)
            {
                StartOdometer = CurrentOdoMeter = odometer.Value;
                m_sessionDal.StartRun(odometer.Value);
            }
            else
            {
                m_sessionDal.StartRun();
            }
            m_isRunStarted = true;
            UpdateGpsRecorder();
            UpdateArmLiftSensor();
            // The started run is kept with the session.
            OnUpdated();
        }

        /// <summary>
        /// Ends the run; the driver stays logged in.
        /// </summary>
        public void EndRun()
        {
            m_isRunStarted = false;
            UpdateGpsRecorder();
            UpdateArmLiftSensor();
        }

        /// <summary>
        /// Ends the run with its end odometer, when one is given, before the driver logs off.
        /// </summary>
        public void FinishRun(int? odometer)
        {
            if (odometer.HasValue)
                EndOdometer = odometer.Value;
            EndRun();
        }

        public DateTime? RunStartTime { get; private set; }

        /// <summary>
        /// The route driven may be saved for driving it again (pre-driven routes).
        /// </summary>
        public bool AllowSaveRouteData
        {
            get { return Configuration != null && Configuration.AllowPreDrivenRoute; }
        }

        /// <summary>
        /// The driver's holiday, when the back office reports one.
        /// </summary>
        public Holiday Holiday { get; set; }

        /// <summary>
        /// The day from which the vehicle defects are asked; null when they are not.
        /// </summary>
        public DateTime? VehicleDefectsFrom { get; set; }

        /// <summary>
        /// Tells the route screens that the route information changed.
        /// </summary>
        public void UpdateRouteInfo()
        {
            UpdateRouteInfoHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The route is not driven: it is cancelled, the back office is told, and it is no longer the
        /// current route.
        /// </summary>
        public void CancelRoute(Route route)
        {
            route.CurrentState = Route.RouteState.Cancelled;
            route.EndTime = DateTime.Now;
            m_sessionDal.CancelRoute(route);
            if (CurrentRoute == route)
                CurrentRoute = null;
        }

        /// <summary>
        /// baseViRs is enumerated three times: the loop, Any and ToArray. A lazily built sequence
        /// would be re-evaluated each time, so the VIRs that get committed could differ from the
        /// ones stamped.
        /// </summary>
        public void ReportVIR(IEnumerable<BaseVir> baseViRs, System.DateTime start, System.DateTime end, int odometer)
        {
            foreach (var vir in baseViRs)
            {
                vir.OdoMeter = odometer;
                // Every VIR gets the same session-wide total weight, converted from kilograms as a
                // float to an int.
                vir.ActualWeight = Convert.ToInt32(this.TotalWeightInKg);
            }
            var isTip = baseViRs.Any(c => c is TipForm);
            // A tip form in the batch closes the current waste-disposal flow as Completed before
            // the VIRs are committed.
            if (isTip)
            {
                this.WasteDisposalModel.EndWasteDisposal(this.WasteDisposalModel.Last);
            }
            this.CommitVir(baseViRs.ToArray());
            VirReport.OdoMeter = odometer;
            VehicleDefectsFrom = start;
        }

        /// <summary>
        /// A movement undone may bring the bin back on (or off) the truck.
        /// </summary>
        private void HandleBinManagerhandleTrackingRecordRemoved(object sender, BinMovementEventArgs e)
        {
            RenderBinsFromMovements();
        }

        #endregion Event Handlers
             
        #region Internal Methods

        public ServerType ServerType { get; set; }

        /// <summary>
        /// Order matters. The team and the jobs resume first, then statistics are recalculated from
        /// their state before statistics events are hooked, then mileage is recalibrated without
        /// the dummy flag.
        /// </summary>
        public void Resume(bool startDataSyncNow)
        {
            // A session read back from the device hears its jobs and DAL again, once.
            if (m_resumeCalled)
                return;
            m_resumeCalled = true;
            if (!m_eventInited)
            {
                HookUpEvents();
                m_sessionDal.SessionRestored();
            }

            if (m_driversTeam != null)
            {
                m_driversTeam.ReInitializeBreak(m_driversTeam.CurrentBreakIsAtHomeBase);
            }

            foreach (var job in m_jobs)
            {
                job.SetCollection(m_jobs);
            }

            if (m_statistics != null)
            {
                m_statistics.Update();
                m_statistics.HookupEvent();
            }

            // A run that goes on hears the device's positions again.
            UpdateGpsRecorder();
            CalibrateMilage(false);

            if (startDataSyncNow)
                m_sessionDal.StartDataSync("Resume");
        }

        #endregion Internal Methods

        #region Properties

        public CompanyInfo CompanyInfo
        {
            get { return m_companyInfo; }
        }

        /// <summary>
        /// The company works in the Australian Capital Territory, where licence numbers are shown
        /// as EPA numbers.
        /// </summary>
        public bool IsAct
        {
            get { return m_companyInfo != null && m_companyInfo.State == "ACT"; }
        }

        public bool IsRunStarted { get { return m_isRunStarted; } }

        /// <summary>Until the run starts the jobs are being prepared; after that they are collected.</summary>
        public PrepareOrCollectionMode PrepareOrCollectionMode { get { return m_isRunStarted ? PrepareOrCollectionMode.Collection : PrepareOrCollectionMode.Prepare; } }
        
        /// <summary>
        /// Trip registration needs at least one job with a compulsory VIR, a positive login
        /// odometer and an active-waste company. ShiftInfo must be non-null here.
        /// </summary>
        private bool AllowTripRegistration
        {
            get
            {
                return
                    m_jobs.Any(c => new VirJobExempted(c).IsVirCompulsory)
                    && this.ShiftInfo.OnLoginOdoMeter > 0 && this.CompanyInfo != null && this.CompanyInfo.IsActiveWaste;
            }
        }

        public DateTime ShowNoticeJobReOrder { set; get; }

        public int StartOdometer { get; set; }

        public int StartOdoMeterOriginal { get; set; }

        [XmlIgnore]
        public Session UnfinishedPrevSession
        {
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                m_unfinishedPrevSession = value;
            }
        }

        public ISessionDal SessionDal
        {
            get { return m_sessionDal; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                m_sessionDal = value;
            }
        }

        #endregion Properties

        #region Private Events

        private void m_jobs_CollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            // The site groups follow the jobs: a removed job leaves its site, any other change
            // groups the jobs again (in the same list, which the job list holds).
            if (m_jobSiteGroups != null)
            {
                if (e.Type == CollectionUpdateType.Removed && e.OldItem is Job)
                    RemoveJobFromJobSite((Job)e.OldItem);
                else
                    ResetJobSites();
            }
            // The jobs' locations come and go with the jobs.
            JobGeoLocationChanged?.Invoke(this, EventArgs.Empty);
        }

        [field: NonSerialized]
        public event EventHandler JobGeoLocationChanged;

        /// <summary>
        /// A job that changes changes the session (it is saved as it changes); a job's weight that
        /// changes (the scale's) goes to the back office and into the total of the jobs' weights.
        /// </summary>
        private void m_jobs_ItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            Exception error = null;
            if (e.PropertyName == nameof(Job.WeightInKg) && e.Item is Job)
            {
                TotalWeightInKg = m_jobs.Sum(j => j.WeightInKg);
                m_sessionDal.UpdateExistingJob((Job)e.Item, out error);
            }
            if (error != null)
                Logger.Error(LogSource, error);
            OnUpdated();
        }

        /// <summary>
        /// The DAL's status texts are the session's status messages.
        /// </summary>
        private void m_sessionDal_StatusReport(object sender, StatusReportArgs e)
        {
            if (!string.IsNullOrEmpty(e.Status))
                SetStatusMessageOnly(e.Status);
        }

        #endregion Private Events

        #region Job Operation Methods

        /// <summary>
        /// Precondition for job operations: the job must be non-null and belong to this session's
        /// collection.
        /// </summary>
        private void CheckJobParameter(Job job)
        {
            if (job == null)
                throw new ArgumentNullException();

            if (!m_jobs.Contains(job))
                throw new ArgumentException("Specified job cannot be found in session.");
        }

        /// <summary>
        /// A change of the job's status by the driver: checked against the job's status rules
        /// before anything changes (a refused change throws, and nothing is sent), then made,
        /// written in the job log, sent to the back office and saved.
        /// </summary>
        private void ChangeJobStatus(Job job, JobStatus status, Action change)
        {
            CheckJobParameter(job);
            job.ValidateStatusTransaction(job.JobStatus, status);
            change();
            var text = EnumDescriptionAttribute.TextOf(job.JobStatus);
            job.AddLog(string.IsNullOrEmpty(job.FailureText) || status != JobStatus.Failed ? text : text + ": " + job.FailureText);
            Exception error;
            m_sessionDal.UpdateExistingJob(job, out error);
            if (error != null)
                Logger.Error(LogSource, error);
            SaveJob(job);
        }

        public void PauseJob(Job job)
        {
            ChangeJobStatus(job, JobStatus.Paused, job.SetAsPaused);
        }

        public void CompleteJob(Job job)
        {
            ChangeJobStatus(job, JobStatus.Completed, () =>
            {
                job.SetAsCompleted();
                job.CompletedBy = LoginInfo?.TruckNo;
                if (job.Extra != null)
                    job.ActualEndTimeUtc = DateTime.UtcNow;
                if (job is Bulk.BulkJob && BulkBinTrackingMode != BulkBinTrackingMode.Disabled)
                    GenerateBulkBinMovements((Bulk.BulkJob)job);
            });
        }

        public void StartJob(Job job)
        {
            ChangeJobStatus(job, JobStatus.Processing, () =>
            {
                job.SetAsStarted();
                if (job.Extra != null && job.Extra.ActualStartTime == default(DateTime))
                    job.ActualStartTimeUtc = DateTime.UtcNow;
            });
        }

        /// <summary>
        /// Completes the jobs still being worked other than the selected one (the set-ups before
        /// a container exchange), so the selected job is the one in progress once started.
        /// </summary>
        public void AutoCompleteContainerJobSetups()
        {
            foreach (var job in m_jobs.Where(j => j.JobStatus == JobStatus.Processing && j != m_selectedJob).ToList())
                CompleteJob(job);
        }

        public void UnstartJob(Job job)
        {
            ChangeJobStatus(job, JobStatus.NotStarted, job.SetAsNotStarted);
        }

        public BulkBinTrackingMode BulkBinTrackingMode { get; set; }

        /// <summary>
        /// A bulk job done moves its bins: a relocated bin is left at its new place, the bins
        /// delivered come off the truck at their destinations, the bins removed go on it at the
        /// customer's site.
        /// </summary>
        private void GenerateBulkBinMovements(Bulk.BulkJob bulkJob)
        {
            if (bulkJob.BulkServiceTypes == Bulk.BulkServiceTypes.Relocate)
            {
                m_binManager.CompleteBinRelocate(bulkJob);
                return;
            }
            if (bulkJob.BinDeliveredToCustomer.Count > 0)
                m_binManager.CompleteBinDelivery(bulkJob);
            foreach (var bin in bulkJob.BinRemovedFromCustomer)
            {
                if (FindBinBySerialNumber(bin.SerialNum) == null)
                    m_binManager.AddNewBin(bin);
                m_binManager.MoveBin(bin, new BinMovement(BinMovementAction.PutOnTheTruck)
                {
                    Location = BinMovementLocation.CustomerSite,
                    LocationId = bulkJob.BinRemovalItem == null ? null : bulkJob.BinRemovalItem.LocationId,
                    JobNumber = bulkJob.JobNumber,
                    Time = DateTime.Now
                });
            }
        }

        internal void SetJobToNotChangeState(Job job)
        {
        }

        /// <summary>
        /// failedTime, when given, is when the driver failed the job (its end time).
        /// </summary>
        public void FailJob(Job job, string failureCode, string failureText, DateTime? failedTime = null)
        {
            ChangeJobStatus(job, JobStatus.Failed, () =>
            {
                job.SetAsFailed(failureCode, failureText);
                if (job.Extra != null)
                    job.ActualEndTimeUtc = (failedTime ?? DateTime.Now).ToUniversalTime();
                job.CompletedBy = LoginInfo?.TruckNo;
            });
        }

        public void ResetJobToUncomplete(Job job)
        {
            ChangeJobStatus(job, JobStatus.Uncompleted, job.SetAsUncompleted);
        }

        /// <summary>
        /// The driver's answer to the job's last dispatcher change, not sent yet, is taken back:
        /// the change waits for an answer again.
        /// </summary>
        public void ResetJobOperationToPending(Job job)
        {
            var op = job.LastOperation;
            if (op == null || op.HasCommitted)
                return;
            op.Decision = OperationDecision.Undecided;
            op.Status = OperationStatus.Pending;
            SaveJob(job);
        }

        /// <summary>
        /// The job leaves the session's jobs (and its site in the job list).
        /// </summary>
        public void RemoveJob(Job job)
        {
            CheckJobParameter(job);
            if (m_selectedJob == job)
                SelectedJob = null;
            m_jobs.Remove(job);
            OnUpdated();
        }

        /// <summary>
        /// The activity started or ended goes to the back office; it is the session's current one and
        /// is kept among its activities.
        /// </summary>
        public void ReportActivity(BaseActivity ba)
        {
            if (ba == null) throw new ArgumentNullException("ba");
            m_sessionDal.ReportActivity(ba);
            CurrentActivity = ba;
            if (!Activities.Contains(ba))
                Activities.Add(ba);
        }

        /// <summary>
        /// The activities reported during the session.
        /// </summary>
        public List<BaseActivity> Activities { get; } = new List<BaseActivity>();

        private void SaveJob(Job job)
        {
            m_jobs.SaveJob(job);
            // Selected-job listeners are told again because the saved instance is the one on
            // screen.
            if (m_selectedJob == job)
                OnSelectedJobChanged();
        }

        /// <summary>
        /// Saves a job whose details were changed on screen, e.g. a signature; what was added on it
        /// (pictures, notes, charges, instructions) goes to the back office.
        /// </summary>
        public void SaveModifiedJob(Job job)
        {
            CheckJobParameter(job);
            Exception error;
            m_sessionDal.UpdateExistingJob(job, out error);
            if (error != null)
                Logger.Error(LogSource, error);
            SaveJob(job);
        }

        /// <summary>
        /// A job the back office sent during the run joins the session's jobs: at the top where
        /// the configuration puts new jobs on top, else at the end.
        /// </summary>
        public void AppendJob(Job job)
        {
            if (job == null)
                throw new ArgumentNullException("job");
            if (m_jobs.Contains(job))
                return;
            var reorder = Configuration == null ? ReOrderJobsAction.Off : Configuration.JobReOrderType;
            if (reorder == ReOrderJobsAction.OffNewJobsOnTop || reorder == ReOrderJobsAction.OnNewJobsOnTop)
                m_jobs.Insert(0, job);
            else
                m_jobs.Add(job);
            job.SetCollection(m_jobs);
        }

        /// <summary>
        /// A job made on the device: the back office creates it, then it joins the session's jobs.
        /// done gets false when the back office refuses it.
        /// </summary>
        public void AddJob(Job job, Action<bool> done)
        {
            if (job == null)
                throw new ArgumentNullException("job");
            Exception error;
            if (CurrentRoute != null)
                job.RouteId = CurrentRoute.RouteUniqueId;
            m_sessionDal.CreateNewJob(job, out error);
            if (error == null)
            {
                m_jobs.Add(job);
                CurrentRoute?.Jobs.Add(job);
            }
            else
                Logger.Error("Session", "AddJob: " + error.Message);
            done(error == null);
        }

        /// <summary>
        /// Asks the back office for the job changes it holds for the device.
        /// </summary>
        public void CheckNewJobs()
        {
            m_sessionDal.QueryJobOperations();
        }

        #endregion Job Operation Methods

        #region Login

        public DeviceLoginInfo LoginInfo { get; internal set; }

        /// <summary>
        /// Set while the session is brought back from the stored credentials instead of a new login.
        /// </summary>
        public bool Restoring { get; set; }

        /// <summary>
        /// The period the log-in asks the work for: from StartTime (local; StartTimeUtc in UTC)
        /// for Duration, to EndTimeUtc.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public DateTime EndTimeUtc { get; set; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromDays(1);

        /// <summary>
        /// True once a sticky note marked this device inactive.
        /// </summary>
        public bool DeviceBlocked { get; set; }

        public string DriverId
        {
            get { return LoginInfo == null ? null : LoginInfo.DriverId; }
            set
            {
                if (LoginInfo == null) return;

                LoginInfo.DriverId = value;
            }
        }

        public string TruckNr { get { return LoginInfo == null ? null : LoginInfo.TruckNo; } }

        public string DriverName { get { return LoginInfo.DriverName; } }

        /// <summary>
        /// Assigning null throws, because HookDriversTeamEvents dereferences the new value.
        /// </summary>
        public DriversTeamModel DriversTeam
        {
            get { return m_driversTeam; }
            set
            {
                m_driversTeam = value;

                HookDriversTeamEvents();
            }
        }

        #endregion Login

        #region Configuration Properties

        public ApplicationType AppType
        {
            get
            {
                if (Configuration == null)
                    return ApplicationType.Regular;

                return Configuration.ApplicationType;
            }
        }

        public int EndOdometer
        {
            get { return m_endOdometer; }
            set { m_endOdometer = value; }
        }

        public bool TruckNotEmpty
        {
            set { m_truckNotEmpty = value; }
        }

        /// <summary>
        /// The DAL key is updated at the same time, so m_sessionDal must be set before Key is
        /// assigned.
        /// </summary>
        public string Key
        {
            get { return m_key; }
            set
            {
                m_key = value;
                m_sessionDal.SessionKey = value;
            }
        }

        #endregion

        #region Code Lists

        public List<Depot> Depots
        {
            get { return m_depots; }
        }

        public List<FuelStation> FuelStations
        {
            get { return m_fuelStations; }
        }

        public FuelStopRecordCollection FuelStopRecords
        {
            get { return m_fuelStopRecords; }
        }

        /// <summary>
        /// The fuel stop being entered or edited.
        /// </summary>
        public FuelStopRecord CurrentFuelStop { get; set; }

        /// <summary>
        /// A fuel stop added or deleted is told to the back office and kept with the session.
        /// </summary>
        private void HandleFuelStopsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            if (e.Type == CollectionUpdateType.Inserted)
                m_sessionDal.AddFuelStopRecord((FuelStopRecord)e.NewItem);
            else if (e.Type == CollectionUpdateType.Removed)
                m_sessionDal.DeleteFuelStopRecord((FuelStopRecord)e.OldItem);
            OnUpdated();
        }

        public List<Route> Routes
        {
            get { return m_routes; }
        }

        /// <summary>
        /// The day's trip; its RouteType tells normal ("N"), self-service ("S") and household ("H") routes apart.
        /// </summary>
        public Trip Trip { get; } = new Trip();


        public BinManager BinManager
        {
            get
            {
                return m_binManager;
            }
        }

        [NonSerialized]
        private BinItemCollection m_bins = new BinItemCollection();

        /// <summary>
        /// Every bin of the bin manager, those on board first, as RenderBinsFromMovements last
        /// laid them out, plus the temporary bins of scans added since.
        /// </summary>
        public BinItemCollection Bins
        {
            get { return m_bins ?? (m_bins = new BinItemCollection()); }
        }

        /// <summary>
        /// Length and pattern a scanned bin serial number must have (0 and null: any).
        /// </summary>
        public int BinSerialNumLength { get; set; }

        public string BinSerialNumPattern { get; set; }

        /// <summary>
        /// Sorts the manager's bins into on board and off loaded from their last movements and
        /// rebuilds Bins from them; temporary bins are dropped.
        /// </summary>
        public void RenderBinsFromMovements()
        {
            var all = m_binManager.BinsOnBoard.Concat(m_binManager.BinsOffLoaded).ToList();
            m_binManager.BinsOnBoard.Clear();
            m_binManager.BinsOffLoaded.Clear();
            m_binManager.BinsOnBoard.AddRange(all.Where(b => b.IsOnBoard));
            m_binManager.BinsOffLoaded.AddRange(all.Where(b => !b.IsOnBoard));
            Bins.Clear();
            Bins.AddRange(m_binManager.BinsOnBoard);
            Bins.AddRange(m_binManager.BinsOffLoaded);
        }

        /// <summary>
        /// The bin manager's bin with this serial number, or null.
        /// </summary>
        public BinItem FindBinBySerialNumber(string serialNum)
        {
            return m_binManager.BinsOnBoard.Concat(m_binManager.BinsOffLoaded).FirstOrDefault(b => b.SerialNum == serialNum);
        }

        #endregion

        #region Jobs

        public JobCollection Jobs
        {
            get { return m_jobs; }
        }

        /// <summary>
        /// The extra services the driver did besides the scheduled jobs.
        /// </summary>
        public IEnumerable<Job> ExtraJobs
        {
            get { return m_jobs.Where(j => j.ExtraServices != null).SelectMany(j => j.ExtraServices); }
        }

        /// <summary>
        /// The job being worked now, or null.
        /// </summary>
        public Job JobInProgress
        {
            get { return m_jobs.FirstOrDefault(j => j.JobStatus == JobStatus.Processing); }
        }

        /// <summary>
        /// A job outside the collection is silently ignored, and null clears the selection. The
        /// previous job is marked as seen before listeners hear about the change.
        /// </summary>
        /// <summary>
        /// The site of the selected job; null without a selected job.
        /// </summary>
        public JobSite JobSite
        {
            get { return m_selectedJob == null ? null : JobSiteGroups.SelectMany(g => g.JobSites).FirstOrDefault(s => s.Jobs.Contains(m_selectedJob)); }
        }

        public Job SelectedJob
        {
            get { return m_selectedJob; }
            set
            {
                if (value == null || m_jobs.Contains(value))
                {

                    // Reference comparison, so re-selecting the same job raises nothing.
                    if (m_selectedJob != value)
                    {
                        Job old = m_selectedJob;
                        m_selectedJob = value;
                        MarkLastOperationAsRead(old);
                        OnSelectedJobChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Selects the job as SelectedJob does, then tells the callback whether it is now the
        /// selected job.
        /// </summary>
        public void SelectJob(Job job, Action<bool> selected)
        {
            SelectedJob = job;
            selected(m_selectedJob == job);
        }

        private void MarkLastOperationAsRead(Job job)
        {
            if (job == null)
                return;

            job.LastOperationIsUnread = false;
            SaveJob(job);
            UpdateRemoteUpdateUnreadCount();
            OnInformJobList();
        }

        [field: NonSerialized]
        public event EventHandler SelectedJobChanged;

        /// <summary>Whether the job detail screen is shown now.</summary>
        public bool IsViewingJobDetail { get; set; }

        Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction m_jobDetailAction;

        /// <summary>The job the pending job detail action is for.</summary>
        public Job ActionJob { get; private set; }

        public Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction GetActionJob()
        {
            return m_jobDetailAction;
        }

        /// <summary>Sets the action the job detail screen runs next, for the selected job.</summary>
        public void SetActionJob(Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction action)
        {
            m_jobDetailAction = action;
            ActionJob = action == Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.None ? null : SelectedJob;
        }

        private void OnSelectedJobChanged()
        {
            if (SelectedJobChanged != null)
                SelectedJobChanged(this, new EventArgs());
        }

        [field: NonSerialized]
        public event EventHandler UpdateRouteInfoHandler;

        public void ShowActivityDetail()
        {
        }

        #region Jumping between next and previous job

        public bool HasNextJob
        {
            get
            {
                return m_jobs.NextJobOf(m_selectedJob) != null;
            }
        }

        /// <summary>
        /// A previous job exists if there is one before the current job, or if more than one job is
        /// started but not completed. With only the current job started, the count is 1 and
        /// navigation is disabled.
        /// </summary>
        public bool HasPreviousJob
        {
            get
            {
                int startedNotCompletedCount;

                Job previous = m_jobs.PreviousJobOf(m_selectedJob, out startedNotCompletedCount);

                return previous != null || startedNotCompletedCount > 1;
            }
        }

        #endregion

        #region Remote Update

        public int RemoteUpdateUnreadCount
        {
            get { return m_remoteUpdateUnreadCount; }
            private set
            {
                if (m_remoteUpdateUnreadCount == value) return;

                m_remoteUpdateUnreadCount = value;
                RemoteUpdateUnreadCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [field: NonSerialized]
        public event EventHandler UpdateUnreadChat;

        [field: NonSerialized]
        public event EventHandler RemoteUpdateUnreadCountChanged;

        /// <summary>
        /// The unread total is driver messages plus remote job updates. With no messages, only
        /// remote updates count.
        /// </summary>
        /// <summary>
        /// Jobs whose latest remote update the driver has not seen yet.
        /// </summary>
        private int NumRemoteUpdateUnread
        {
            get { return m_jobs == null ? 0 : m_jobs.Count(j => j.LastOperation != null && j.LastOperation.IsUnread); }
        }

        private void UpdateRemoteUpdateUnreadCount()
        {
            int unread = 0;
            if (m_driverMessages != null)
                unread += m_driverMessages.AmountOfUnreadMessage;

            unread += NumRemoteUpdateUnread;

            RemoteUpdateUnreadCount = unread;
        }

        /// <summary>
        /// Unsubscribes the old filter first so it stops triggering UpdateJobSites. Assigning null
        /// throws on the += line.
        /// </summary>
        public JobListFilter JobListFilter
        {
            get { return m_jobListFilter; }
            set
            {
                if (m_jobListFilter != null)
                {
                    m_jobListFilter.Changed -= JobFilterChanged;
                }

                m_jobListFilter = value;
                m_jobListFilter.Changed += JobFilterChanged;
            }
        }

        /// <summary>
        /// A route group is headed by its route (the name it is shown with) and tells how many of
        /// its jobs are finished.
        /// </summary>
        public void UpdateHeadersForRoutes()
        {
            foreach (var group in JobSiteGroups.Where(g => g.GroupBy == JobSiteGroupByTypes.RouteNr))
            {
                var route = m_routes == null ? null : m_routes.FirstOrDefault(r => r.RouteUniqueId == group.RouteId);
                group.Name = route == null ? group.RouteId.ToString(System.Globalization.CultureInfo.InvariantCulture) : route.DisplayName ?? route.Number;
                var jobs = group.JobSites.SelectMany(site => site.Jobs).ToList();
                group.Detail = string.Format(R.SouceGet("{0} of {1} done"), jobs.Count(j => j.JobStatus == JobStatus.Completed || j.JobStatus == JobStatus.Failed), jobs.Count);
            }
        }

        /// <summary>
        /// A group of scheduled jobs is headed by the hour they are scheduled at.
        /// </summary>
        public void UpdateHeadersForScheduledTime()
        {
            foreach (var group in JobSiteGroups.Where(g => g.GroupBy == JobSiteGroupByTypes.ScheduledTime))
                group.Name = group.Date == default(DateTime) ? R.SouceGet("Not scheduled") : group.Date.ToString("HH:mm", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A group of jobs with a time window is headed by the window.
        /// </summary>
        public void UpdateHeadersForWindowTime()
        {
            foreach (var group in JobSiteGroups.Where(g => g.GroupBy == JobSiteGroupByTypes.WindowTime))
            {
                var end = group.JobSites.SelectMany(site => site.Jobs).Select(j => j.ScheduledEndTime).Max();
                group.Name = group.Date == default(DateTime) ? R.SouceGet("Not scheduled")
                    : group.Date.ToString("HH:mm", System.Globalization.CultureInfo.CurrentCulture) + (end.HasValue ? " - " + end.Value.ToString("HH:mm", System.Globalization.CultureInfo.CurrentCulture) : "");
            }
        }

        private void JobFilterChanged(object sender, EventArgs e)
        {
            UpdateJobSites();
        }

        /// <summary>
        /// Debounces refreshes. A pending main-thread run is dropped, so rapid calls end in a
        /// single filter update.
        /// </summary>
        [NonSerialized]
        private int m_jobsQueryHandler;

        public void UpdateJobList()
        {
            // Each call numbers its request; a queued run that is no longer the latest does
            // nothing.
            int request = ++m_jobsQueryHandler;

            ThreadMarshaller.InvokeOnMainThread(() =>
            {
                if (request != m_jobsQueryHandler)
                    return;

                foreach (var jobSiteGroup in JobSiteGroups)
                    jobSiteGroup.Collapse();

                // When m_nextJobNumber is past the last job, for example 5 with 5 jobs, no current
                // route is set and an empty string is used.
                m_jobListFilter.CurrentRoute = m_nextJobNumber < m_jobs.Count ? m_jobs[m_nextJobNumber].RouteId.ToString() : string.Empty;
                m_jobListFilter.UpdateJobListByFilter();
            });
            
        }

        /// <summary>
        /// Built lazily, because the groups are not serialized and are null after deserialization.
        /// </summary>
        public List<JobSiteGroup> JobSiteGroups
        {
            get
            {
                if (m_jobSiteGroups == null)
                    ResetJobSites();

                return m_jobSiteGroups;
            }
        }

        /// <summary>
        /// Groups the jobs the job list filter passes, in the jobs' order, again in the same list.
        /// The groups are sorted, their sites numbered, and they get their headers.
        /// </summary>
        private void ResetJobSites()
        {
            if (m_jobSiteGroups == null)
                m_jobSiteGroups = new List<JobSiteGroup>();
            m_jobSiteGroups.Clear();
            foreach (var job in m_jobs)
                if (m_jobListFilter == null || m_jobListFilter.Passes(job))
                    GroupJobBySite(job);
            m_jobSiteGroups.Sort();
            foreach (var group in m_jobSiteGroups)
                for (int i = 0; i < group.JobSites.Count; i++)
                {
                    group.JobSites[i].Sequence = i + 1;
                    group.JobSites[i].SequenceDisplay = (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            UpdateHeadersForRoutes();
            UpdateHeadersForScheduledTime();
            UpdateHeadersForWindowTime();
            m_jobSitesInited = true;
        }

        private void UpdateJobSites()
        {
            ResetJobSites();
        }

        private void RemoveJobFromJobSite(Job job)
        {
            foreach (var site in m_jobSiteGroups.SelectMany(g => g.JobSites))
                site.Jobs.Remove(job);
            RemoveEmptyJobSites();
        }

        /// <summary>
        /// Jobs are grouped by the job list filter's grouping (by route unless another is chosen;
        /// requests the driver rang in apart, first); within a group, jobs of the same site (the
        /// same order, else the same customer at the same address) share it, unless the filter
        /// lists each job on its own.
        /// </summary>
        private void GroupJobBySite(Job job)
        {
            var groupBy = m_jobListFilter == null ? JobGroupByMethod.RouteNr : m_jobListFilter.GroupBy;
            var type = job.IsRingIn ? JobSiteGroupByTypes.RingIn
                : groupBy == JobGroupByMethod.ServiceDate ? JobSiteGroupByTypes.Date
                : groupBy == JobGroupByMethod.Suburb ? JobSiteGroupByTypes.Suburb
                : groupBy == JobGroupByMethod.ScheduledTime ? JobSiteGroupByTypes.ScheduledTime
                : groupBy == JobGroupByMethod.WindowTime ? JobSiteGroupByTypes.WindowTime : JobSiteGroupByTypes.RouteNr;
            var date = type == JobSiteGroupByTypes.Date ? (job.ScheduledDate ?? default(DateTime)).Date
                : type == JobSiteGroupByTypes.ScheduledTime || type == JobSiteGroupByTypes.WindowTime ? (job.ScheduledStartTime ?? default(DateTime)) : default(DateTime);
            var routeId = type == JobSiteGroupByTypes.RouteNr ? job.RouteId : 0;
            var name = type == JobSiteGroupByTypes.Suburb ? job.CustCity ?? ""
                : type == JobSiteGroupByTypes.Date ? (date == default(DateTime) ? R.SouceGet("Not scheduled") : date.ToString("d", System.Globalization.CultureInfo.CurrentCulture))
                : type == JobSiteGroupByTypes.RingIn ? R.SouceGet("Requests") : routeId.ToString(System.Globalization.CultureInfo.InvariantCulture);

            var group = m_jobSiteGroups.FirstOrDefault(g => g.GroupBy == type && g.RouteId == routeId && g.Date == date && (type != JobSiteGroupByTypes.Suburb || g.Name == name));
            if (group == null)
            {
                group = new JobSiteGroup(type) { RouteId = routeId, Name = name, Date = date };
                m_jobSiteGroups.Add(group);
            }

            var siteId = job.Extra == null || job.Extra.JobSiteUniqueId == 0 ? (int?)null : job.Extra.JobSiteUniqueId;
            var site = m_jobListFilter != null && !m_jobListFilter.AggregateByJobSite ? null
                : group.JobSites.FirstOrDefault(s => siteId != null ? s.JobSiteUniqueId == siteId : s.JobSiteUniqueId == null && s.CustName == job.CustName && s.CustAddress1 == job.CustAddress1);
            if (site == null)
                group.JobSites.Add(new JobSite(job, this) { JobSiteGroup = group, JobSiteUniqueId = siteId, Sequence = job.Sequence, CustName = job.CustName, CustAddress1 = job.CustAddress1, CustAddress2 = job.CustAddress2, CustCity = job.CustCity, CustZip = job.CustZip, CustState = job.CustState, Expanded = true });
            else
                site.Jobs.Add(job);
        }

        /// <summary>
        /// Sites left without jobs leave their groups, groups left without sites leave the list.
        /// </summary>
        private void RemoveEmptySiteGroups()
        {
            m_jobSiteGroups.RemoveAll(g => g.JobSites.Count == 0);
        }

        private void RemoveEmptySites()
        {
            foreach (var group in m_jobSiteGroups)
                foreach (var site in group.JobSites.Where(site => site.Jobs.Count == 0).ToList())
                    group.JobSites.Remove(site);
        }

        private void RemoveEmptyJobSites()
        {
            RemoveEmptySites();
            RemoveEmptySiteGroups();
        }

        [field: NonSerialized]
        public event EventHandler JobRemoteUpdateRequested;

        /// <summary>
        /// Writes every job's dispatcher changes in the log.
        /// </summary>
        private void PrintAllJobOperations(string title)
        {
            foreach (var job in m_jobs.Where(j => j.RemoteUpdateOperations.Length > 0))
                foreach (var op in job.RemoteUpdateOperations)
                    Logger.Info(LogSource, "{0}: job {1} {2} {3} {4}{5}", title, job.JobNumber, op.Action, op.Decision, op.Status, op.HasCommitted ? " sent" : "");
            foreach (var op in m_invalidJobOperations)
                Logger.Info(LogSource, "{0}: invalid {1} of job {2}: {3}", title, op.Action, op.JobNumber, op.Error);
        }

        /// <summary>
        /// The back office's job changes: an added job joins the jobs waiting to be accepted, a
        /// change or removal joins its job's changes; one that cannot be applied (a change to a
        /// finished job, the removal of a missing or finished one) is refused. What needs no answer
        /// from the driver is taken at once; the rest is offered to the driver. The changes come from
        /// the back office's traffic and are taken on the main thread, where the screens read the jobs.
        /// </summary>
        private void HandleJobRemoteUpdateRequested(object sender, JobRemoteUpdateRequestedEventArgs e)
        {
            ThreadMarshaller.InvokeOnMainThread(() => TakeJobOperations(e.Operations));
        }

        private void TakeJobOperations(JobOperationCollection operations)
        {
            lock (_syncroot)
            {
                foreach (var op in operations)
                {
                    var job = m_jobs.FirstOrDefault(j => j.JobNumber == op.JobNumber);
                    var finished = job != null && (job.JobStatus == JobStatus.Completed || job.JobStatus == JobStatus.Failed);
                    if (op.Action == OperationAction.Add && job == null)
                    {
                        job = op.NewJob;
                        job.JobStatus = JobStatus.PendingToAdd;
                        AppendJob(job);
                    }
                    else if (job == null || finished)
                    {
                        op.Error = op.Action == OperationAction.Remove
                            ? (job == null ? OperationError.ErrorCannotRemoveNonexistentJob : job.JobStatus == JobStatus.Completed ? OperationError.ErrorCannotRemoveCompletedJob : OperationError.ErrorCannotRemoveFailedJob)
                            : OperationError.ErrorCannotModifyFinishedJob;
                        op.Decision = OperationDecision.Rejected;
                        m_invalidJobOperations.Add(op);
                        continue;
                    }
                    else if (op.Action == OperationAction.Add)
                        op.Action = OperationAction.Modify;
                    job.AppendRemoteUpdateOperation(op);
                    UpdateJobSiteUnreadCount(job);
                }
                PrintAllJobOperations("Received");
                CommitJobOperations();
            }
            if (m_jobs.Any(j => j.LastOperation != null && !j.LastOperation.HasCommitted))
                RaiseJobRemoteUpdateRequestedEvent();
        }

        /// <summary>
        /// Takes the dispatcher changes that are answered and sends the answers to the back office:
        /// an accepted removal or a rejected addition takes the job out of the list. The changes
        /// that could not be applied are answered as refused.
        /// </summary>
        public void CommitJobOperations()
        {
            ProcessJobOperations();
            foreach (var job in m_jobs.Where(j => j.LastOperation != null && !j.LastOperation.HasCommitted && j.LastOperation.Decision != OperationDecision.Undecided).ToList())
            {
                var op = job.LastOperation;
                if (!RespondToJobOperation(op))
                    continue;
                op.IsUnread = false;
                if (job.JobStatus == JobStatus.Rejected || (op.Action == OperationAction.Remove && op.Decision != OperationDecision.Rejected))
                    RemoveJob(job);
                else
                    SaveJob(job);
            }
            foreach (var op in m_invalidJobOperations.ToArray().Where(RespondToJobOperation))
                m_invalidJobOperations.Remove(op);
            UpdateRemoteUpdateUnreadCount();
            OnInformJobList();
        }

        private bool RespondToJobOperation(JobOperation op)
        {
            Exception error;
            m_sessionDal.ResponseJobOperation(op, out error);
            if (error != null)
            {
                Logger.Error(LogSource, error);
                return false;
            }
            op.HasCommitted = true;
            return true;
        }

        private void RaiseJobRemoteUpdateRequestedEvent()
        {
            JobRemoteUpdateRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each job carries out its last dispatcher change once it is answered.
        /// </summary>
        public void ProcessJobOperations()
        {
            foreach (var job in m_jobs.ToList())
                job.ProcessJobOperation();
        }

        private void UpdateJobSiteUnreadCount(Job job)
        {
            var site = m_jobSiteGroups == null ? null : m_jobSiteGroups.SelectMany(g => g.JobSites).FirstOrDefault(s => s.Jobs.Contains(job));
            if (site != null)
                site.UpdateUnreadCount();
        }

        /// <summary>
        /// Tells the screens that show the job list's unread count (the tab badges) to update it.
        /// </summary>
        private void OnInformJobList()
        {
            InformJobList?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Misc

        public DateTime ServerTime
        {
            set
            {
            }
        }

        public VehicleDefects VehicleDefects
        {
            get { return m_vehicleDefects; }
        }

        public List<Code> DriverMessageCodes
        {
            get { return m_driverMessageCodes; }
        }

        public List<Code> ErrorCodes
        {
            get { return m_errorCodes; }
        }

        public List<Code> FailureCodes
        {
            get { return m_failureCodes; }
            set { m_failureCodes = value; }
        }

        public List<List<Code>> ActionCodes
        {
            get { return m_actionCodes; }
        }

        public List<Code> JobNoteCodes
        {
            get { return m_jobNoteCodes; }
        }

        public List<Code> DriverCommentCodes
        {
            get { return m_driverCommentCodes; }
        }

        public List<Code> BinTypes
        {
            get { return m_binTypes; }
            set { m_binTypes = value; }
        }

        public List<Code> WasteTypes
        {
            get { return m_wasteTypes; }
            set { m_wasteTypes = value; }
        }

        /// <summary>
        /// Weighing protocols (material codes).
        /// </summary>
        public List<Code> MaterialCodes
        {
            get { return m_materialCodes; }
            set { m_materialCodes = value; }
        }

        public List<ServiceType> ServiceTypes
        {
            get { return m_serviceTypes; }
            set { m_serviceTypes = value; }
        }

        /// <summary>
        /// Has the back office's session data, its code lists among it, read again in the
        /// background; onRetrieved is called when that is done.
        /// </summary>
        public void RetrieveCodes(Action onRetrieved)
        {
            System.Threading.Tasks.Task.Run(() => m_sessionDal.LoadSession()).ContinueWith(t =>
            {
                if (t.IsFaulted)
                    Logger.Error(LogSource, t.Exception.InnerException);
                onRetrieved();
            });
        }

        public List<Code> States
        {
            get { return m_states; }
        }

        public List<Code> CheckListCode
        {
            get { return m_checkListCode; }
        }

        public List<Code> BinProportionCode
        {
            get { return m_binProportionCode; }
        }

        public List<Code> BinMoreReasonCode
        {
            get { return m_binMoreReasonCode; }
        }

        public List<Code> BinLessReasonCode
        {
            get { return m_binLessReasonCode; }
        }

        public TipRecordCollection TipRecords
        {
            get { return m_tipRecords; }
        }

        /// <summary>
        /// The tip record being entered or edited.
        /// </summary>
        public TipRecord CurrentTipRecord { get; set; }

        /// <summary>
        /// The unit of measure last chosen for tip weights.
        /// </summary>
        public string CurrentUom { get; set; }

        /// <summary>
        /// The units of measure of the tip sites: those of the routes' sites serve every job, those
        /// of a job's own sites serve that job only.
        /// </summary>
        public List<Uom> Uoms
        {
            get
            {
                var uoms = m_routes.Where(r => r.TipSites != null).SelectMany(r => r.TipSites).SelectMany(t => t.WasteTypeUoms)
                    .Select(u => new Uom(u.UOM, null));
                var jobUoms = m_jobs.Where(j => j.Extra != null && j.Extra.TipSites != null)
                    .SelectMany(j => j.Extra.TipSites.SelectMany(t => t.WasteTypeUoms).Select(u => new Uom(u.UOM, j.JobNumber)));
                return uoms.Concat(jobUoms).Distinct().ToList();
            }
        }

        /// <summary>
        /// Adds the record to the session's tip records unless it is there already. A record with
        /// no tip site is not saved.
        /// </summary>
        public RecordStatus SaveTipRecord(TipRecord record)
        {
            if (record == null || !record.TipSiteId.HasValue)
                return RecordStatus.NotSaved;
            if (!m_tipRecords.Contains(record))
                m_tipRecords.Add(record);
            return RecordStatus.Saved;
        }

        /// <summary>
        /// A tip record added (a disposal with its weighing) or deleted is told to the back office and kept
        /// with the session.
        /// </summary>
        private void HandleTipRecordsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            if (e.Type == CollectionUpdateType.Inserted)
                m_sessionDal.AddTipRecord((TipRecord)e.NewItem);
            else if (e.Type == CollectionUpdateType.Removed)
                m_sessionDal.DeleteTipRecord((TipRecord)e.OldItem);
            OnUpdated();
        }

        public FleetInfo FleetInfo
        {
            get { return m_fleetInfo; }
        }

        public UpgradeInfo UpgradeInfo
        {
            set { m_upgradeInfo = value; }
        }

        /// <summary>
        /// An app upgrade is known and waits to be downloaded.
        /// </summary>
        public bool DownloadUpdate
        {
            get { return m_upgradeInfo != null; }
        }

        [field: NonSerialized]
        public event EventHandler<AppUpgradeEventArgs> AppUpgradeRequired;

        /// <summary>
        /// Listeners may set ShouldIgnore to skip the upgrade. With no listener, the upgrade is
        /// never ignored.
        /// </summary>
        private void OnAppUpgradeRequired(UpgradeInfo info, out bool shouldIgnore)
        {
            shouldIgnore = false;
            if (AppUpgradeRequired != null)
            {
                var e = new AppUpgradeEventArgs(info);
                AppUpgradeRequired(this, e);

                shouldIgnore = e.ShouldIgnore;
            }
        }

        #endregion

        #endregion

        #region Login

        /// <summary>
        /// The sticky notes the back office holds for the device.
        /// </summary>
        public System.Threading.Tasks.Task<List<Login.StickyNote>> ReceiveStickyNotes(string deviceId)
        {
            return m_sessionDal.ReceiveStickyNotes(deviceId);
        }

        /// <summary>
        /// Logs the driver on to the truck: each try (DoLogin) runs on the login retry operation, and
        /// its Finished handler takes the result.
        /// </summary>
        public void StartLogIn(DeviceLoginInfo user)
        {
            LoginInfo = user;
            _loginVehicle = null;
            m_loginAutoRetry.DoWork -= DoLogin;
            m_loginAutoRetry.BeforeNextRetry -= m_loginAutoRetry_BeforeNextRetry;
            m_loginAutoRetry.Finished -= m_loginAutoRetry_Finished;
            CreateLoginAutoRetry();
            SetStatus(SessionStatus.LoggingIn);
            // A log-on stopped as it begins (a licence refusal held) makes no try.
            if (Status == SessionStatus.LoggingIn)
                m_loginAutoRetry.Start();
        }

        /// <summary>
        /// Stops the tries; the Finished handler tells that the log-on was cancelled.
        /// </summary>
        public void CancelLogIn()
        {
            SetStatus(SessionStatus.Init);
            m_loginAutoRetry.Cancel();
        }

        /// <summary>
        /// The status list shows why the last try failed and when the next one comes.
        /// </summary>
        void m_loginAutoRetry_BeforeNextRetry(object sender, AutoRetryOperation.StatusArgs args)
        {
            var result = args.Arg as LoginResult;
            var reason = result == null || result.Error == null ? null : result.Error.Message + " ";
            SetStatusMessageOnly(string.Format("{0}Next try in {1} s.", reason, args.Interval));
        }

        void m_loginAutoRetry_Finished(object sender, AutoRetryOperation.StatusArgs args)
        {
            switch (args.State)
            {
                case AutoRetryOperation.OperationState.Cancelled:
                    SetStatusMessageOnly(R.SouceGet("LogInCancelledMessage"));
                    break;
                case AutoRetryOperation.OperationState.Finished:
                    // Cancelling after success stops any further scheduled retries from running
                    // DoLogin again.
                    m_loginAutoRetry.Cancel();
                    // A result that comes when the session no longer logs in (cancelled, refused) is dropped.
                    if (Status != SessionStatus.LoggingIn)
                        break;

                    var progress = args.Arg as LoginResult;

                    List<Route> routes = null;

                    if (progress != null)
                        routes = progress.Routes;

                    // The listener of the route question waits for the driver's choice, which the
                    // main thread takes, so the question is asked off it; the log-on succeeds once
                    // the routes of the chosen shift are taken.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            Route selectedRoute = null;

                            // A missing route list, or routes spread over more than one distinct shift,
                            // asks the UI to choose. A single shift, including an empty route list,
                            // proceeds without asking.
                            if (routes == null || routes.Select(route => route.ShiftNumber).Distinct().Count() > 1)
                            {
                                OnMultipleRouteFounded(routes, out selectedRoute);
                            }

                            m_routes = (routes ?? new List<Route>()).Where(r => selectedRoute == null || r.ShiftNumber == selectedRoute.ShiftNumber).ToList();
                            LoadData();
                            SetStatus(SessionStatus.LoginSuccessful);
                            // The log-on process ends: the shift is accepted and its route chosen.
                            LoginProcess?.Invoke(this, EventArgs.Empty);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(LogSource, ex);
                            SetStatus(SessionStatus.Rejected, ex.Message);
                        }
                    });
                    break;
                case AutoRetryOperation.OperationState.RetryFinished:
                    break;
            }
        }

        /// <summary>
        /// One try through the DAL. Its refusal, or an upgrade the back office requires, ends the
        /// tries; when the back office cannot be reached another try follows, unless the app stops
        /// on server errors.
        /// </summary>
        private void DoLogin(object param, AutoRetryOperation.OperationArgs args)
        {
            var result = m_sessionDal.LogIn(LoginInfo);
            args.ResultTag = result;
            if (result.Success)
            {
                Key = result.SessionKey;
                TruckPlateNumber = result.PlateNum;
                m_failureCodes = result.FailureCodes ?? m_failureCodes ?? new List<Code>();
                LoginDate = DateTime.Now;
                args.Result = AutoRetryOperation.OperationResult.Succ;
                return;
            }

            var message = result.Error == null ? null : result.Error.Message;
            var unreachable = result.Error is System.Net.WebException || result.Error is System.IO.IOException || result.Error is TimeoutException;
            args.Result = AutoRetryOperation.OperationResult.FailedAndStopTrying;
            if (result.UpgradeRequired)
            {
                bool ignore = false;
                if (result.Upgrade != null)
                {
                    UpgradeInfo = result.Upgrade;
                    OnAppUpgradeRequired(result.Upgrade, out ignore);
                }
                if (!ignore)
                    SetStatus(SessionStatus.UpdateRequired, message);
            }
            else if (unreachable && !HasFeature(Features.Features.StopLoginRetryOnServerError))
                args.Result = AutoRetryOperation.OperationResult.FailedAndRetryLater;
            else
                SetStatus(SessionStatus.Rejected, message);
        }

        [field: NonSerialized]
        public event EventHandler<MultipleRouteFoundedEventArgs> MultipleRouteFounded;

        /// <summary>
        /// The selected route stays null unless a listener sets one on the arguments.
        /// </summary>
        private void OnMultipleRouteFounded(List<Route> routes, out Route selectedRoute)
        {
            selectedRoute = null;
            if (MultipleRouteFounded != null)
            {
                var arg = new MultipleRouteFoundedEventArgs(routes);
                MultipleRouteFounded(this, arg);
                selectedRoute = arg.SelectedRoute;
            }
        }        

        /// <summary>
        /// The jobs of the routes taken are the session's, and the driver who logged on is the team;
        /// the DAL sends in their shift from now on.
        /// </summary>
        private void LoadData()
        {
            var first = m_routes.OrderBy(r => r.Sequence).FirstOrDefault();
            m_sessionDal.ShiftCode = first == null ? null : first.ShiftNumber;
            LoginInfo.RouteNum = first == null ? null : first.Number;
            LoginInfo.RouteShiftNum = m_sessionDal.ShiftCode;
            int driverNumber;
            int.TryParse(LoginInfo.DriverId, out driverNumber);
            DriversTeam = new DriversTeamModel(m_sessionDal.ShiftCode, driverNumber, LoginInfo.DriverName ?? LoginInfo.DriverId);
            m_jobs.RePopulateList(m_routes.SelectMany(r => r.Jobs));
            foreach (var job in m_jobs)
                job.SetCollection(m_jobs);
            m_statistics.Update();
            m_sessionDal.StartCommunication();
        }
        #endregion

        #region Log off

        public string AttachmentDataPath
        {
            get { return m_attachmentDataPath; }
            set
            {
                m_attachmentDataPath = System.IO.Path.Combine(value, "Attachment");
            }
        }

        /// <summary>
        /// Ends the shift through the DAL (waitUntilReady: until all is sent); the status tells how it
        /// went.
        /// </summary>
        public void LogOff(bool isAutoLogoff, bool waitUntilReady)
        {
            SetStatus(SessionStatus.LoggingOff);
            EndLogOff(m_sessionDal.LogOff(isAutoLogoff, waitUntilReady));
        }

        /// <summary>
        /// The log off on a worker; onCompleted when it went through, onFailedAndRetry when not.
        /// </summary>
        public void LogOffAsync(bool isAutoLogoff, bool waitUntilReady, EventHandler onCompleted,
            EventHandler onFailedAndRetry)
        {
            SetStatus(SessionStatus.LoggingOff);
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => e.Result = m_sessionDal.LogOff(isAutoLogoff, waitUntilReady);
            worker.RunWorkerCompleted += (s, e) => WorkerRunWorkerCompleted(s, e, onFailedAndRetry, onCompleted);
            worker.RunWorkerAsync();
        }

        void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, EventHandler onFailedAndRetry,
            EventHandler onCompleted)
        {
            var result = e.Error == null ? (LogOffResult)e.Result : new LogOffResult(false, e.Error);
            EndLogOff(result);
            var handler = result.Success ? onCompleted : onFailedAndRetry;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// A log off that went through ends the traffic; a failed one is retried while the retries
        /// last.
        /// </summary>
        private void EndLogOff(LogOffResult result)
        {
            if (result.Success)
            {
                m_sessionDal.Disconnect();
                SetStatus(SessionStatus.LoggedOffSucc);
                return;
            }
            m_logOffFailedCount++;
            SetStatus(m_logOffFailedCount < m_logOffFailedMaxCount ? SessionStatus.LogOffRetrying : SessionStatus.LoggedOffFail,
                result.Error == null ? null : result.Error.Message);
        }

        public int LogOffFailedCount
        {
            get { return m_logOffFailedCount; }
        }

        /// <summary>
        /// Any positive maximum moves the session into LogOffRetrying through the guarded
        /// SetStatus.
        /// </summary>
        public int LogOffFailedMaxCount
        {
            set
            {
                m_logOffFailedMaxCount = value;

                if (m_logOffFailedMaxCount > 0)
                {
                    SetStatus(SessionStatus.LogOffRetrying);
                }
            }
        }

        #endregion Log off

        #region Status Changed

        [field: NonSerialized]
        public event EventHandler Updated;

        private void OnUpdated()
        {
            if (Updated != null)
                Updated(this, new EventArgs());
        }

        /// <summary>
        /// The screens are told that the session changed.
        /// </summary>
        public void Update()
        {
            OnUpdated();
        }

        public SessionStatus Status
        {
            get
            {
                return m_status;
            }
        }

        [field: NonSerialized]
        public event EventHandler<StatusChangedEventArgs> StatusUpdated;

        /// <summary>
        /// Raised when the session's login is no longer valid (its status turns Expired), so the
        /// screens can send the driver back to the login screen.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler AuthorizationRequired;

        /// <summary>
        /// The last status message shown to the driver (login screen status list).
        /// </summary>
        public string StatusText { get; set; }

        /// <summary>
        /// Forgets the status text shown on the login screen and the connection samples.
        /// </summary>
        public void Clear()
        {
            StatusText = null;
            LoadServerConnectionStats();
        }

        /// <summary>
        /// Takes the driver, truck and debug mode of a crashed session, to log in again with them.
        /// </summary>
        public void LoadCredentials(Session crashed)
        {
            LoginInfo = crashed.LoginInfo;
            DebugMode = crashed.DebugMode;
        }

        /// <summary>
        /// Set from the login screen's debug check box; kept with the session for crash recovery.
        /// </summary>
        public bool DebugMode { get; set; }

        /// <summary>
        /// Stored while still in use: the app stopped without logging the session off.
        /// </summary>
        public bool IsCrashed
        {
            get
            {
                return m_status == SessionStatus.LoggedIn || m_status == SessionStatus.LoginSuccessful || m_status == SessionStatus.NotYetKnown
                    || m_status == SessionStatus.Running || m_status == SessionStatus.Paused;
            }
        }

        /// <summary>
        /// The log off was begun but has not succeeded yet.
        /// </summary>
        public bool IsUnfinished
        {
            get { return m_status == SessionStatus.LoggingOff || m_status == SessionStatus.LoggedOffFail || m_status == SessionStatus.LogOffRetrying; }
        }

        #endregion Status Changed

        #region Change Status

        /// <summary>
        /// Re-raises the current status with a new message and leaves m_status as it is.
        /// </summary>
        private void SetStatusMessageOnly(string msg)
        {
            OnStatusChanged(m_status, msg);
        }

        public void SetStatus(SessionStatus status)
        {
            SetStatus(status, null);
        }

        /// <summary>
        /// Skips every guard in SetStatus(status, message), including the VIR, team and
        /// first-tipping rules. It notifies even when the status is unchanged.
        /// </summary>
        public void SetStatusUnchecked(SessionStatus status)
        {
            var old = m_status;
            m_status = status;

            OnStatusChanged(old, null);
        }
        /// <summary>
        /// Guards apply in order. A no-op when the status is unchanged. LoginSuccessful is replaced
        /// by NotYetKnown while VirReport is null. Running is downgraded while the team is
        /// unchecked or first tipping is enabled.
        /// </summary>
        public void SetStatus(SessionStatus status, string message)
        {
            if (m_status == status)
                return;
            if (status == SessionStatus.LoginSuccessful)
            {
                if (this.VirReport == null)
                {
                    // Recursive call with a different status, then return, so LoginSuccessful is
                    // never stored without a VIR report. The recursion ends because NotYetKnown is
                    // not guarded.
                    this.SetStatus(SessionStatus.NotYetKnown, "VIR is not done. STATUS IS UNKNOWN");
                    return;
                }
            }
            if (status == SessionStatus.Running)
            {
                if (!this._teamChecked)
                {
                    // This inner call records LoggedOn and raises its own change. The outer call
                    // then stores LoggedOn again with the current status name as its message, so
                    // listeners see two notifications.
                    this.SetStatus(SessionStatus.LoggedIn, "WAIT FOR DISPATCHER TO VALIDATE IF DRIVER TEAM HAS CHANGED");
                    status = SessionStatus.LoggedIn;
                    message = this.Status.ToString();

                    // Assumes m_driversTeam is set whenever Running is requested without a team
                    // check. A null team throws here.
                    this.m_driversTeam.DriverChangePending = true;
                }

                // This is checked after the team check, so when both apply the final status is
                // Paused, not LoggedOn.
                if (this.FirstTippingEnabled)
                {
                    this.SetStatus(SessionStatus.Paused, "WAIT FOR DISPATCHER TO VALIDATE FIRST TIPPING");
                    // Overriding the local status makes the final assignment below store Paused
                    // rather than Running.
                    status = SessionStatus.Paused;
                    message = this.Status.ToString();
                }
            }
            var old = m_status;
            m_status = status;
            OnStatusChanged(old, message);
        }

        private void OnStatusChanged(SessionStatus old, string message)
        {
            if (StatusUpdated != null)
                StatusUpdated(this, new StatusChangedEventArgs(old, m_status) { Message = message });
            if (m_status == SessionStatus.Expired && old != SessionStatus.Expired)
                AuthorizationRequired?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Update the GPS recorder based on the the session status and settings in CompanyInfo
        /// </summary>
        private void UpdateGpsRecorder()
        {
            // While the run goes the device's positions come to the session; with GPS tracking on
            // they are also recorded into a new track.
            var provider = Device.LocationProvider;
            if (provider != null)
            {
                provider.LocationUpdated -= HandleDeviceLocationUpdated;
                if (m_isRunStarted)
                {
                    provider.LocationUpdated += HandleDeviceLocationUpdated;
                    provider.Enabled = true;
                }
            }

            var recorder = Device.GpsRecorder;
            if (recorder == null)
                return;
            var record = Device.GpsTrackingEnabled && m_isRunStarted;
            if (record && !recorder.IsRecording)
            {
                recorder.Start(this, DateTime.Now);
                Device.CurrentGpsTrack = recorder.Track;
                CalibrateMilage(false);
            }
            else if (!record && recorder.IsRecording)
            {
                recorder.Stop();
                Device.CurrentGpsTrack = null;
            }
        }

        private TimeSpan m_locationReportInterval;
        private DateTime m_lastLocationReport;

        /// <summary>
        /// The least time between two positions sent to the back office; zero sends each one.
        /// </summary>
        public TimeSpan LocationReportInterval
        {
            set
            {
                m_locationReportInterval = value;
            }
        }

        /// <summary>
        /// A valid position is the session's last location, brings the mileage the provider
        /// counted, and goes to the back office once the report interval has passed.
        /// </summary>
        private void HandleDeviceLocationUpdated(object sender, EventArgs e)
        {
            var location = (e as LocationUpdatedEventAgrs)?.NewLocation;
            if (location == null || !location.IsValid)
                return;
            m_lastLocation = location;
            LastKnownLatitude = location.Latitude;
            LastKnownLongitude = location.Longitude;
            var provider = sender as LocationProvider;
            if (provider != null)
                Mileage = provider.Mileage;

            var now = DateTime.Now;
            if (now - m_lastLocationReport >= m_locationReportInterval)
            {
                m_lastLocationReport = now;
                UpdateLocation(location);
            }
        }

        #endregion Change Status

        #region Statistics and Attachment

        public JobFinder JobFinder
        {
            get { return m_jobFinder; }
        }

        public SessionStatistics Statistics
        {
            get { return m_statistics; }
        }

        /// <summary>
        /// Pictures are kept under the session's attachment folder, so they can be added once it is set.
        /// </summary>
        public bool AllowAddPictures
        {
            get { return m_attachmentDataPath != null; }
        }

        /// <summary>
        /// The picture file becomes one of the job's pictures (its title the file's name). A picture
        /// from the device is kept as a copy in the attachment folder and goes to the back office;
        /// another is kept where it is. The error tells why the picture could not be added.
        /// </summary>
        public void AddPictureAttachmentTo(Job job, string filename, out Exception error, bool fromDevice = true)
        {
            error = null;
            try
            {
                CheckJobParameter(job);
                var picture = new Picture { FileName = System.IO.Path.GetFileNameWithoutExtension(filename), MimeType = "image/jpeg", LocalFilename = filename };
                if (fromDevice)
                {
                    System.IO.Directory.CreateDirectory(m_attachmentDataPath);
                    picture.LocalFilename = System.IO.Path.Combine(m_attachmentDataPath, job.JobNumber + "-" + picture.Id + System.IO.Path.GetExtension(filename));
                    System.IO.File.Copy(filename, picture.LocalFilename, true);
                }
                job.Pictures.Add(picture);
                job.AddLog("Picture " + picture.FileName, picture, JobLogActivityType.Picture);
                if (fromDevice)
                    SaveModifiedJob(job);
                else
                    SaveJob(job);
            }
            catch (Exception e)
            {
                error = e;
            }
        }

        #endregion

        #region Job reassignment

        public IFleetManagerSessionDal FleetManagerSessionDal
        {
            set
            {
                if (value == null) throw new ArgumentNullException();

                m_fleetManagerSessionDal = value;
            }
        }

        /// <summary>
        /// Computed once and cached, including through serialization, because the nullable field is
        /// serialized. Later changes to StartOdometer do not re-evaluate it.
        /// </summary>
        public bool AllowReassignJob
        {
            get
            {
                if (m_canReassignJob == null)
                {
                    m_canReassignJob = StartOdometer == 2; 
                }

                return m_canReassignJob.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Gets the trucks a job can be reassigned to from the fleet back office, in the
        /// background; the callback gets them (without this truck when excludeSelf), or the error.
        /// </summary>
        public void GetTrucksInGroupsAsync(bool excludeSelf, GetTrucksInGroupsCallback onCompletedCallback)
        {
            m_getTrucksWorker = new BackgroundWorker();
            m_getTrucksWorker.DoWork += HandleDoGetTrucksInGroups;
            m_getTrucksWorker.RunWorkerCompleted += HandleGetTrucksInGroupsCompleted;
            m_getTrucksWorker.RunWorkerAsync(new GetTrucksInGroupsArgument { ExcludeSelf = excludeSelf, OnCompletedCallback = onCompletedCallback });
        }

        public delegate void GetTrucksInGroupsCallback(List<TruckGroup> trucks, string error);

        private class GetTrucksInGroupsArgument
        {
            public bool ExcludeSelf;

            public GetTrucksInGroupsCallback OnCompletedCallback;
        }

        private class GetTrucksInGroupsResult
        {
            public GetTrucksInGroupsCallback OnCompletedCallback;

            public string Error { get; set; }

            public List<TruckGroup> TruckGroups { get; set; }
        }

        private void HandleDoGetTrucksInGroups(object sender, DoWorkEventArgs e)
        {
            var argument = (GetTrucksInGroupsArgument)e.Argument;
            var result = new GetTrucksInGroupsResult { OnCompletedCallback = argument.OnCompletedCallback, TruckGroups = new List<TruckGroup>() };
            e.Result = result;
            if (m_fleetManagerSessionDal == null)
            {
                result.Error = R.SouceGet("No truck list");
                return;
            }
            var trucks = new List<Truck>();
            result.Error = m_fleetManagerSessionDal.GetTruckList(trucks);
            result.TruckGroups.AddRange(GroupTrucks(trucks.Where(t => !argument.ExcludeSelf || t.TruckNo != TruckNr)));
        }

        /// <summary>
        /// The trucks in their groups: those logged on (they can take a job now) first, then those
        /// logged off; a group with no truck is left out.
        /// </summary>
        private static List<TruckGroup> GroupTrucks(IEnumerable<Truck> trucks)
        {
            return trucks.GroupBy(t => t.IsLoggedOn).OrderByDescending(g => g.Key).Select(g =>
            {
                var group = new TruckGroup(g.Key ? "LoggedOn" : "LoggedOff") { Caption = R.SouceGet(g.Key ? "Logged on" : "Logged off") };
                group.Trucks.AddRange(g);
                return group;
            }).ToList();
        }

        private void HandleGetTrucksInGroupsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = e.Result as GetTrucksInGroupsResult;
            if (result != null && result.OnCompletedCallback != null)
                result.OnCompletedCallback(result.TruckGroups, e.Error != null ? e.Error.Message : result.Error);
        }

        /// <summary>
        /// The job goes to another truck: the back office is told, and the job is no longer
        /// this truck's to do.
        /// </summary>
        public void ReassignJobToTruck(Job job, Truck toTruck, bool cancelOnFailure)
        {
            CheckJobParameter(job);
            if (toTruck == null)
                throw new ArgumentNullException("toTruck");
            job.ValidateStatusTransaction(job.JobStatus, JobStatus.ReassignedToOtherTruck);
            m_sessionDal.ReassignJobToTruck(job, toTruck, cancelOnFailure);
            job.SetAsReassignedToOtherTruck(toTruck.TruckNo);
            job.AddLog(string.Format(R.SouceGet("Reassigned to truck {0}"), toTruck.TruckNo));
            SaveJob(job);
        }

        #endregion

        #region Driver messages

        public DriverMessageCollection DriverMessages
        {
            get { return m_driverMessages; }
        }

        /// <summary>
        /// A custom message needs text. Coded messages may have empty text. The add is locked on
        /// the collection's SyncRoot because other threads use the same collection.
        /// </summary>
        public void SendDriverMessageToDispatcher(bool isCustom, string code, string text)
        {
            if (isCustom && string.IsNullOrEmpty(text))
                return;

            var collection = m_driverMessages;
            var message = new DriverMessage(DriverMessageSource.Driver, TruckNr, null) { Direction = DriverMessageDirection.Outgoing, IsCustom = isCustom, IsUnread = false, PredefinedCode = code, Text = text, Time = DateTime.Now };

            lock (collection.SyncRoot)
            {
                collection.Add(message);
            }

            m_sessionDal.SendDriverMessageToDispatcher(message);
            UpdateUnreadMessage();
        }

        #endregion

        #region Checklist

        public List<CheckItemGroup> StartRunChecklist
        {
            get { return m_startRunChecklist; }
            set { m_startRunChecklist = value; }
        }

        public List<CheckItemGroup> EndRunChecklist
        {
            get { return m_endRunChecklist; }
            set { m_endRunChecklist = value; }
        }

        public List<CheckItemGroup> ChecklistGroups
        {
            get { return m_checklistGroups; }
        }

        private void CloneChecklistGroupToJob(Job job)
        {
        }

        /// <summary>
        /// Change notification fires only when the value actually differs. The float comparison is
        /// exact.
        /// </summary>
        public float TotalWeightInKg
        {
            get { return m_totalWeightInKg; }
            internal set
            {
                if (m_totalWeightInKg != value)
                {
                    m_totalWeightInKg = value;
                    OnTotalWeightInKgChanged();
                }
            }
        }

        [field: NonSerialized]
        public event EventHandler TotalWeightInKgChanged;

        /// <summary>The total weight as shown on screen, e.g. "1250.5 kg".</summary>
        public string TotalWeightInKgFormatted
        {
            get { return TotalWeightInKg.ToString("0.##") + " kg"; }
        }

        // The weighing scale's events, passed on to the scale the device has (none without one).
        public event EventHandler ScaleDeviceProxyStatusChanged
        {
            add { if (Device.ScaleDevice != null) Device.ScaleDevice.StatusChanged += value; }
            remove { if (Device.ScaleDevice != null) Device.ScaleDevice.StatusChanged -= value; }
        }

        public event EventHandler<Dalvaria.WasteOnBoard.Util.WeighingDevice.WeightUpdatedEventArgs> ScaleDeviceProxyWeightUpdated
        {
            add { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightUpdated += value; }
            remove { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightUpdated -= value; }
        }

        public event EventHandler<Dalvaria.WasteOnBoard.Util.WeighingDevice.WeightUpdatedEventArgs> ScaleDeviceProxyWeightAdded
        {
            add { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightAdded += value; }
            remove { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightAdded -= value; }
        }

        public event EventHandler<Dalvaria.WasteOnBoard.Util.WeighingDevice.WeightUpdatedEventArgs> ScaleDeviceProxyWeightSubtraced
        {
            add { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightSubtracted += value; }
            remove { if (Device.ScaleDevice != null) Device.ScaleDevice.WeightSubtracted -= value; }
        }

        private void OnTotalWeightInKgChanged()
        {
            var handler = TotalWeightInKgChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        #region Online Job Info and Attachment From Fleet Manager

        public void GetRelatedJobsAsync(Job job, EventHandler onCompleted)
        {
            GetRelatedJobsAsync(job, false, onCompleted);
        }

        /// <summary>
        /// Asks the fleet back office for the jobs related to the job, in the background, unless they
        /// were fetched already (forceUpdate: again); the job's status tells how it went.
        /// </summary>
        public void GetRelatedJobsAsync(Job job, bool forceUpdate, EventHandler onCompleted)
        {
            if (m_fleetManagerSessionDal == null || job.RelatedJobsStatus == RemoteDataStatus.Transferring
                || (job.RelatedJobsStatus == RemoteDataStatus.Completed && !forceUpdate))
                return;
            job.RelatedJobsStatus = RemoteDataStatus.Transferring;
            RunFleetRequest(() =>
            {
                List<RelatedJob> relatedJobs;
                var error = m_fleetManagerSessionDal.GetRelatedJobs(this, job.JobNumber, out relatedJobs);
                job.RelatedJobs = relatedJobs;
                job.RelatedJobsStatus = error == null ? RemoteDataStatus.Completed : RemoteDataStatus.Failed;
                return error;
            }, job, onCompleted);
        }

        /// <summary>
        /// Runs a request to the fleet back office on a worker; an error is logged, and onCompleted
        /// (with the sender) follows either way.
        /// </summary>
        private void RunFleetRequest(Func<string> request, object sender, EventHandler onCompleted)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => e.Result = request();
            worker.RunWorkerCompleted += (s, e) =>
            {
                var error = e.Error != null ? e.Error.Message : e.Result as string;
                if (error != null)
                    Logger.Error(LogSource, error);
                if (onCompleted != null)
                    onCompleted(sender, EventArgs.Empty);
            };
            worker.RunWorkerAsync();
        }

        public void GetOnlineAttachmentListAsync(Job job, EventHandler onCompleted)
        {
            GetOnlineAttachmentListAsync(job, false, onCompleted);
        }

        /// <summary>
        /// Lists the attachments the fleet back office keeps for the job: the job's own, its customer's,
        /// this vehicle's, its route's and the company's, in the background, unless listed already
        /// (forceUpdate: again). The list's status tells how it went.
        /// </summary>
        public void GetOnlineAttachmentListAsync(Job job, bool forceUpdate, EventHandler onCompleted)
        {
            var list = job.OnlineAttachments;
            if (m_fleetManagerSessionDal == null || list.Status == RemoteDataStatus.Transferring
                || (list.Status == RemoteDataStatus.Completed && !forceUpdate))
                return;
            list.Status = RemoteDataStatus.Transferring;
            RunFleetRequest(() =>
            {
                var dal = m_fleetManagerSessionDal;
                var items = new List<OnlineAttachment>();
                string error = null;
                List<OnlineAttachment> part;
                if (!string.IsNullOrEmpty(job.JobNumber))
                    error = dal.GetOnlineAttachmentListByJobNumber(Key, job.JobNumber, out part) ?? Add(items, part);
                if (error == null && !string.IsNullOrEmpty(job.CustId))
                    error = dal.GetOnlineAttachmentListByCustomerId(Key, job.CustId, out part) ?? Add(items, part);
                if (error == null && !string.IsNullOrEmpty(TruckNr))
                    error = dal.GetOnlineAttachmentListByVehicle(Key, TruckNr, out part) ?? Add(items, part);
                var route = Routes == null ? null : Routes.FirstOrDefault(r => r.RouteUniqueId == job.RouteId);
                if (error == null && route != null && !string.IsNullOrEmpty(route.Number))
                    error = dal.GetOnlineAttachmentListByRouteName(Key, route.Number, out part) ?? Add(items, part);
                var companyId = dal.LoginInfo == null ? null : dal.LoginInfo.CompanyId;
                if (error == null && !string.IsNullOrEmpty(companyId))
                    error = dal.GetOnlineAttachmentListByCompanyId(Key, companyId, out part) ?? Add(items, part);
                list.Items = items;
                list.Status = error == null ? RemoteDataStatus.Completed : RemoteDataStatus.Failed;
                return error;
            }, list, onCompleted);
        }

        private static string Add(List<OnlineAttachment> items, List<OnlineAttachment> found)
        {
            if (found != null)
                items.AddRange(found);
            return null;
        }

        /// <summary>
        /// Downloads the attachment's file from the fleet back office into the attachment folder, in
        /// the background, unless it is there already (forceUpdate: again); its status tells how it went.
        /// </summary>
        public void DownloadOnlineAttachmentAsync(OnlineAttachment attachment, bool forceUpdate, EventHandler onCompleted)
        {
            if (m_fleetManagerSessionDal == null || attachment.Status == RemoteDataStatus.Transferring
                || (attachment.Status == RemoteDataStatus.Completed && !forceUpdate && System.IO.File.Exists(attachment.LocalFilename)))
                return;
            attachment.Status = RemoteDataStatus.Transferring;
            RunFleetRequest(() =>
            {
                var folder = System.IO.Path.Combine(AttachmentDataPath, "Downloaded");
                System.IO.Directory.CreateDirectory(folder);
                attachment.LocalFilename = System.IO.Path.Combine(folder, attachment.RemoteUniqueKey + "-" + System.IO.Path.GetFileName(attachment.RemoteFilename));
                var error = m_fleetManagerSessionDal.DownloadOnlineAttachment(Key, attachment);
                attachment.Status = error == null ? RemoteDataStatus.Completed : RemoteDataStatus.Failed;
                return error;
            }, attachment, onCompleted);
        }

        /// <summary>
        /// The driver moved jobs in the job list: each move takes a job of a group (its position
        /// among the group's jobs) to another position; the moved group's jobs are numbered again
        /// in their new order and the new sequences go to the back office.
        /// </summary>
        public void ReOrderJobs(List<MoveRowOperation> moves)
        {
            var sequences = new Dictionary<Job, int>();
            foreach (var section in moves.GroupBy(m => m.Section))
            {
                var jobs = JobSiteGroups[section.Key].JobSites.SelectMany(s => s.Jobs).ToList();
                foreach (var move in section)
                {
                    var job = jobs[move.SourceRow];
                    jobs.RemoveAt(move.SourceRow);
                    jobs.Insert(move.DestinationRow, job);
                }
                for (int i = 0; i < jobs.Count; i++)
                    sequences[jobs[i]] = i + 1;
            }
            ReOrderJobs(sequences);
        }

        private void OnJobSequenceChanged()
        {
            if (JobSequenceChanged != null)
                JobSequenceChanged(this, EventArgs.Empty);
        }

        public void SendError(string deviceId)
        {
            m_sessionDal.ReportError(deviceId);
        }

        public void SendLog(DateTime startTime, DateTime endTime, string deviceId)
        {
        }

        /// <summary>
        /// The error report and the log of the window, from the app's log store.
        /// </summary>
        public void SendLogAndError(DateTime startTime, DateTime endTime, string deviceId)
        {
            m_sessionDal.ReportErrorAndLogs(deviceId, startTime, endTime);
        }

        public void SendFeedbackApp(string deviceId, string comment, Feedback.FeedbackRating rating)
        {
            m_sessionDal.ReportAppFeedback(deviceId, comment, rating);
        }

        [field: NonSerialized]
        public event EventHandler JobSequenceChanged;

        #endregion Online Job Info and Attachment From Fleet Manager

        #region IDisposable Members

        public void Dispose()
        {
            DetachEventHandlers();
        }

        #endregion IDisposable Members

        #region Container Registration

        /// <summary>
        /// The container registration of the job on screen: its pickups and deliveries are
        /// registered with the back office through the session.
        /// </summary>
        public ContainerRegistrationModel ContainerRegistration
        {
            set
            {
                if (m_containerRegistration != null)
                {
                    m_containerRegistration.ContainerDelivering -= ContainerRegistration_ContainerDelivering;
                    m_containerRegistration.ContainerPickingUp -= ContainerRegistration_ContainerPickingUp;
                }
                m_containerRegistration = value;
                if (value != null)
                {
                    value.ContainerDelivering += ContainerRegistration_ContainerDelivering;
                    value.ContainerPickingUp += ContainerRegistration_ContainerPickingUp;
                }
            }
        }

        /// <summary>
        /// End time for container exchange.
        /// Call login service to save DTP
        /// </summary>
        /// <param name="exchange">ContainerExchange object</param>
        public void RegisterEndTimeForExhange(ContainerExchange exchange)
        {
            m_sessionDal.RegisterEndTimeOfExchange(exchange);
        }

        /// <summary>
        /// Registers a container picked up or delivered on the job with the backend; false when
        /// the backend refuses it.
        /// </summary>
        public bool RegisterContainer(Job job, string containerNumber, ContainerPickupType containerPickupType, AfterReject afterReject)
        {
            return m_sessionDal.RegisterContainer(job, containerNumber, containerPickupType, afterReject);
        }

        /// <summary>
        /// The container exchanges of the session's routes in route order, those the filter
        /// passes when one is given.
        /// </summary>
        public List<ContainerExchange> GetContainerExchanges(Func<ContainerExchange, bool> filter = null)
        {
            return (Routes ?? new List<Route>()).Where(r => r.ContainerExchanges != null)
                .SelectMany(r => r.ContainerExchanges).Where(x => filter == null || filter(x)).ToList();
        }

        public void RegisterStartTimeForExchange(ContainerExchange exchange)
        {
            m_sessionDal.RegisterStartTimeOfExchange(exchange);
        }

        /// <summary>
        /// The driver holds to an exchange the back office refused: it is sent as forced, and once
        /// the back office has it the refusal no longer stands.
        /// </summary>
        public void ForceContainerExchange(ContainerExchange exchange)
        {
            if (m_sessionDal.ForceContainerExchange(exchange))
                exchange.RejectReason = null;
        }

        /// <summary>
        /// The back office checks the exchange's containers; a refusal leaves its reason on the
        /// exchange (Rejected, Reason), to be forced or corrected.
        /// </summary>
        public void TryValidContainerExchange(ContainerExchange exchange)
        {
            exchange.RejectReason = null;
            m_sessionDal.ValidContainerExchange(exchange);
        }

        private void ContainerRegistration_ContainerDelivering(object sender, ContainerRegisteringEventArgs e)
        {
            ((ContainerRegistrationModel)sender).OnContainerDelivered(RegisterOrForceContainer(e), e.ContainerNumber, null);
        }

        private void ContainerRegistration_ContainerPickingUp(object sender, ContainerRegisteringEventArgs e)
        {
            ((ContainerRegistrationModel)sender).OnContainerPickedUp(RegisterOrForceContainer(e), e.ContainerNumber, null);
        }

        /// <summary>
        /// A card's container is registered; confirmed again after its refusal, it is forced.
        /// </summary>
        private bool RegisterOrForceContainer(ContainerRegisteringEventArgs e)
        {
            return e.AfterReject == AfterReject.AfterReject ? m_sessionDal.ForceToRegisterContainer(e.Job, e.ContainerNumber, e.ContainerPickupType)
                : RegisterContainer(e.Job, e.ContainerNumber, e.ContainerPickupType, e.AfterReject);
        }

        #endregion Container Registration

        public ShiftInfo ShiftInfo { get; set; }

        public BaseActivity CurrentActivity { get; set; }

        [field: NonSerialized]
        public event EventHandler InformJobList;

        [field: NonSerialized]
        public event EventHandler LoginProcess;

        private double MileAge { get; set; }

        public int? EndRouteOdoMeter { get; set; }

        public double Mileage
        {
            get { return this.MileAge; }
            set
            {
                this.MileAge = value;

            }
        }

        public int CurrentRouteId { get { return 0; } }

        /// <summary>
        /// The route being driven; null while none runs.
        /// </summary>
        public Route CurrentRoute { get; set; }

        /// <summary>
        /// Starts the route unless another one is being driven: it becomes the current route and
        /// the back office is told. False when another route runs.
        /// </summary>
        public bool TryStartRoute(Route route)
        {
            if (CurrentRoute != null)
                return CurrentRoute == route;
            route.CurrentState = Route.RouteState.Started;
            route.StartTime = DateTime.Now;
            CurrentRoute = route;
            m_sessionDal.StartRoute(route);
            return true;
        }

        /// <summary>
        /// Starts the first of the day's routes not started yet; false when there is none or
        /// another route runs.
        /// </summary>
        public bool TryStartNextRoute()
        {
            var next = Routes?.FirstOrDefault(r => r.CurrentState == Route.RouteState.NotStarted);
            return next != null && TryStartRoute(next);
        }

        /// <summary>
        /// Finishes the route with its end odometer, tells the back office, and then calls
        /// onCompleted.
        /// </summary>
        public void EndRoute(Route route, Action onCompleted)
        {
            route.CurrentState = Route.RouteState.Finished;
            route.EndTime = DateTime.Now;
            EndRouteOdoMeter = route.EndOdoMeter;
            m_sessionDal.EndRoute(route);
            if (CurrentRoute == route)
                CurrentRoute = null;
            onCompleted?.Invoke();
        }

        /// <summary>The figures the session keeps itself: tipped weight, fuel stops and tip visits.</summary>
        public AdditionalStatsInformation AdditionalStatsInformation { get { return new AdditionalStatsInformation(this); } }

        /// <summary>True while the log-off runs from the end checklist.</summary>
        public bool LogingOutFowChecklist { get; set; }

        /// <summary>The vehicle's odometer is read at the start when manual readings are on and the start reading is not switched off.</summary>
        public bool VehicleHasStartOdoMeter()
        {
            return Configuration != null && Configuration.EnableManualOdometer && !Configuration.DisableStartOdoMeter;
        }

        /// <summary>The vehicle's odometer is read at the end when manual readings are on.</summary>
        public bool VehicleHasEndOdoMeter()
        {
            return Configuration != null && Configuration.EnableManualOdometer;
        }

        /// <summary>The device's features hold the feature's switch.</summary>
        public bool HasFeature(IFeature feature)
        {
            return Device.Features != null && Device.Features.Contains(feature.Kind);
        }

        /// <summary>The job a team member is assigned to; the team screen clears the co-drivers' ones.</summary>
        public Job ActiveAssignment { get; set; }

        #region Serious

        /// <summary>
        /// Needs CompanyInfo, ShiftInfo and LoginInfo to be non-null. Any missing one throws when
        /// the summary is read.
        /// </summary>
        public string SessionSummary
        {
            get
            {
                return (
               "SERVER: " + CompanyInfo.DateLastMileage + "\n" +
               "CLIENT: " + ShiftInfo.OnLoginOdoMeter + "\n" +
               "SERVER: " + ShiftInfo.OnLoginOdoMeter + "\n" +
               "EVENT DATE: " + LoginInfo.EventDate + "\n" +
               "EVENT ID: " + LoginInfo.EventId + "\n" +
               "ROUTE BATCH: " + LoginInfo.RouteBatchId + "\n" +
               "TRUCK: " + LoginInfo.TruckNo + "\n" +
               "COMPANY: " + CompanyInfo.Name + "\n" +
               "DRIVER: " + LoginInfo.DriverId + "\n" +
               "TIME: " + ShiftInfo.StartTime + "\n" +
               "START ODO: " + ShiftInfo.OnLoginOdoMeter + "\n" +
               "END ODO: " + ShiftInfo.EndWeightOdometer + "\n" +
               "VIR COMPLETED: " + (!_virCompleted ? "NO" : "YES") + "\n" +
               "TEAM COMPLETED: " + (!_teamChecked ? "NO" : "YES") + "\n" +
               "ODO DATE: " + LoginInfo.OdoMeterDateTime + "\n"
               );
            }
        }

        public WasteDisposalModel WasteDisposalModel { get; } = new WasteDisposalModel();

        #endregion

        /// <summary>
        /// Stored in the DAL, not the session, so it follows whatever DAL is currently attached.
        /// </summary>
        public DateTime? MileageCalibratedTime
        {
            get
            {
                return m_sessionDal.MileageCalibratedTime;
            }
            private set
            {
                this.m_sessionDal.MileageCalibratedTime = value;
            }
        }

        public VirCollection VirReport { get; set; }

        public DateTime? VirtualEndDateTime { set; private get; }

        public DateTime? LoginDate { set; get; }

        public DateTime? TripTimeRegistration { set; private get; }

        /// <summary>
        /// Tip sites attached to routes, with duplicates removed by the type's equality. Routes
        /// without tip sites are skipped.
        /// </summary>
        public List<TipSite> GetRouteOnlyTipSites
        {
            get
            {
                return this.m_routes.Where(c => c.TipSites != null).SelectMany(c => c.TipSites).Distinct().ToList();
            }
        }

        /// <summary>
        /// Job and route tip-site UoMs are merged, and one entry is kept per waste type and unit,
        /// so the first occurrence, from jobs before routes, wins.
        /// </summary>
        public IEnumerable<TipSiteWasteTypeUom> GetUniqueWasteTypeUomOfTipSite
        {
            get
            {
                var foo = this.m_jobs.Where(c => c.Extra != null && c.Extra.TipSites != null)
                    .SelectMany(c => c.Extra.TipSites)
                    .SelectMany(c => c.WasteTypeUoms);

                var bar = this.m_routes.Where(c => c.TipSites != null).SelectMany(c => c.TipSites).SelectMany(c => c.WasteTypeUoms);

                return foo.Concat(bar).GroupBy(c => new { c.WasteTypeCode, c.UOM })
                    .Select(c => c.First()).ToList();
            }
        }

        /// <summary>
        /// A disposal starts now, on the current route unless it names its own.
        /// </summary>
        private void WasteDisposalStarting(object sender, WasteDisposalEventArgs e)
        {
            e.Information.StartDateTime = DateTime.Now;
            if (e.Information.Route == null)
                e.Information.Route = CurrentRoute;
        }

        /// <summary>
        /// Waste Disposal finished
        /// </summary>
        public void WasteDisposalEnding(object sender, WasteDisposalEventArgs e)
        {
            var info = e.Information;
            info.EndDateTime = DateTime.Now;
            var jobs = (info.WasteDisposalJobList ?? new List<WasteDisposalJob>()).Where(j => j.IsSelected).Select(j => j.Job.JobNumber)
                .Concat(info.Job == null ? new string[0] : new[] { info.Job.JobNumber }).Distinct().ToList();
            foreach (var record in info.TipRecords)
            {
                record.WasteDisposalType = info.WasteDisposalType;
                record.JobNumbers = jobs;
                record.TipSiteId = record.TipSiteId ?? info.WasteDisposalLocation?.Id;
                record.DocketNum = record.DocketNum ?? info.WeighTicketNumber;
                if (info.Route != null)
                    record.RouteNr = info.Route.RouteUniqueId;
                SaveTipRecord(record);
            }
        }

        /// <summary>
        /// The job is completed with the disposal its waste went to: a disposal with weighings, or at
        /// its site (weighed with the job's weight), is recorded as the job's.
        /// </summary>
        public void CompleteJob(Job job, WasteDisposalInformation info)
        {
            CompleteJob(job);
            if (info == null || info.TipRecords.Count == 0 && info.WasteDisposalLocation == null)
                return;
            if (info.TipRecords.Count == 0)
                info.TipRecords.Add(new TipRecord(null) { WeightInFloat = job.WeightInKg });
            info.Job = job;
            WasteDisposalModel.StartWasteDisposal(info);
            WasteDisposalModel.EndWasteDisposal(info);
        }


        #region Vir

        public bool VirCompleted { get { return this._virCompleted; } set { this._virCompleted = value; } }

        /// <summary>The screen the app is in (the vehicle inspection, home or calendar) and how the driver logged in.</summary>
        public AppState AppState { get; set; }
        public LoginMode LoginMode { get; set; }

        /// <summary>The vehicle logged in with; made from the login's truck and odometer when first read.</summary>
        public Truck LoginVehicle
        {
            get
            {
                if (_loginVehicle == null && LoginInfo?.TruckNo != null)
                    _loginVehicle = new Truck { TruckNo = LoginInfo.TruckNo, Kilometreage = CurrentOdoMeter, SessionDal = m_fleetManagerSessionDal };
                return _loginVehicle;
            }
            set { _loginVehicle = value; }
        }
        private Truck _loginVehicle;

        /// <summary>The driver logged in with, the run chosen at login and the checklist filled in at login (status 1: in use).</summary>
        public Driver LoginDriver { get; set; }
        public Route LoginSchedule { get { return CurrentRoute; } }
        public List<CheckItemGroup> LoginChecklist { get; set; }
        public int LoginChecklistStatus { get; set; }

        /// <summary>Stores the session with its current run.</summary>
        public void SaveSession()
        {
            m_sessionDal.SaveSession();
        }

        /// <summary>The vehicle inspection is done with the given odometer reading.</summary>
        public void CompleteVehicleInspection(int odometer)
        {
            CurrentOdoMeter = odometer;
            _virCompleted = true;
        }

        /// <summary>The start odometer takes the reading while no job has been completed or failed yet.</summary>
        public void UpdateStartOdometerOnZeroStops(int odometer)
        {
            if (!m_jobs.Any(j => j.JobStatus == JobStatus.Completed || j.JobStatus == JobStatus.Failed))
                StartOdometer = odometer;
        }

        /// <summary>True while the home screen is to open the chat message box.</summary>
        [XmlIgnore]
        public bool DisplayMsgBox { get; set; }

        public bool TeamChecked { set { this._teamChecked = value; } }

        public bool FirstTippingEnabled { get; set; }

        public double LastKnownLatitude { get; set; }

        public double LastKnownLongitude { get; set; }

        #endregion

        /// <summary>
        /// The mileage is set again from the recorded track, and the location provider counts on
        /// from there; a dummy calibration is not recorded as the time of calibration.
        /// </summary>
        internal void CalibrateMilage(bool isDummy)
        {
            Device.CalculateMileageFromTrack(this);
            if (Device.LocationProvider != null)
                Device.LocationProvider.SetMileage(Mileage);
            if (!isDummy)
                MileageCalibratedTime = DateTime.Now;
        }

        public int CurrentOdoMeter { get; set; }

        /// <summary>
        /// A co-driver leaves the shift (ShiftPersonOff); the back office sends no answer to it.
        /// </summary>
        void DriversTeam_CoDriverRemoving(object sender, RemoveCoDriverEventArgs e)
        {
            var sent = TrySend(() => m_sessionDal.ShiftPersonOff(e.Driver, e.DriverSequenceNumber));
            m_driversTeam.OnCoDriverRemoved(sent, e.DriverSequenceNumber, sent ? null : DriversTeamModel.NoInternetConnection);
        }

        /// <summary>
        /// A co-driver joins the shift when the back office confirms the request (ShiftPersonOn);
        /// its answer reaches the team through the DAL.
        /// </summary>
        void DriversTeam_CoDriverAdding(object sender, AddCoDriverEventArgs e)
        {
            if (!TrySend(() => m_sessionDal.ShiftPersonOn(e.Driver, e.DriverSequenceNumber)))
                m_driversTeam.OnCoDriverAdded(false, new Driver(e.DriverSequenceNumber), DriversTeamModel.NoInternetConnection);
        }

        void DriversTeam_OnDriverChanging(object sender, ChangeDriverEventArgs e)
        {
            var sent = TrySend(() => m_sessionDal.DriverChange(e.DriverSequenceNumber));
            m_driversTeam.OnDriverChanged(sent, e.DriverSequenceNumber, sent ? null : DriversTeamModel.NoInternetConnection);
        }

        /// <summary>
        /// The driver's break goes out as the driver's, a co-driver's as a co-driver's.
        /// </summary>
        void DriversTeam_DriverBreakStarting(object sender, DriverBreakEventArgs e)
        {
            if (e.Driver == null)
                return;
            var sent = TrySend(() =>
            {
                if (e.Driver.IsCurrentDriver)
                    m_sessionDal.StartBreakDriver(e.AtHomeBase, e.Driver, e.UpdateStartTime);
                else
                    m_sessionDal.StartBreakCoDriver(e.AtHomeBase, e.Driver, e.UpdateStartTime);
            });
            m_driversTeam.OnBreakStartedForDriver(sent, e.Driver, e.AtHomeBase);
        }


        void DriversTeam_DriverBreakEnding(object sender, DriverBreakEventArgs e)
        {
            var sent = TrySend(() => EndBreakOf(e.Driver, e.AtHomeBase, e.UpdateStartTime));
            m_driversTeam.OnBreakEndedForDriver(sent, e.Driver, e.AtHomeBase);
        }

        void DriversTeam_TeamBreakStarting(object sender, TeamBreakEventArgs e)
        {
            var sent = TrySend(() => m_sessionDal.StartBreakTeam(e.AtHomeBase, e.UpdateStartTime));
            m_driversTeam.OnBreakStartedForTeam(sent, e.AtHomeBase);
        }

        /// <summary>
        /// The team break ends with the end of each driver's break.
        /// </summary>
        void DriversTeam_TeamBreakEnding(object sender, TeamBreakEventArgs e)
        {
            var sent = TrySend(() => m_driversTeam.DriverBreaksCurrent.ForEach(b => EndBreakOf(b.Driver, e.AtHomeBase, e.UpdateStartTime)));
            m_driversTeam.OnBreakEndedForTeam(sent, e.AtHomeBase);
        }

        void EndBreakOf(Driver driver, bool atHomeBase, bool updateStartTime)
        {
            if (driver.IsCurrentDriver)
                m_sessionDal.EndBreakDriver(atHomeBase, driver, updateStartTime);
            else
                m_sessionDal.EndBreakCoDriver(atHomeBase, driver, updateStartTime);
        }

        /// <summary>
        /// Hands a report to the DAL; false (logged) when it could not take it.
        /// </summary>
        bool TrySend(Action send)
        {
            try
            {
                send();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, ex);
                return false;
            }
        }

        /// <summary>
        /// The unread count takes in the driver messages as they are now; the screens that show it
        /// hear of it (UpdateUnreadChat).
        /// </summary>
        public void UpdateUnreadMessage()
        {
            UpdateRemoteUpdateUnreadCount();
            var handler = UpdateUnreadChat;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        [field: NonSerialized]
        public event EventHandler NavigateToChat;

        /// <summary>
        /// Asks the app to show the chat (NavigateToChat).
        /// </summary>
        public void ShowChat()
        {
            var handler = NavigateToChat;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region Offline/run in background maintaining

        public OnlineState IsOnline
        {
            get
            {
                return OnlineState.Online;
            }
        }

        [field: NonSerialized]
        public event EventHandler ConnectionStatusChanged;

        /// <summary>
        /// Connection states reported since the last LoadServerConnectionStats; a restored session
        /// waits for a few before it resumes.
        /// </summary>
        public int ConnectionSampleCount { get; private set; }

        /// <summary>
        /// Starts a new count of connection samples.
        /// </summary>
        public void LoadServerConnectionStats()
        {
            ConnectionSampleCount = 0;
        }

        private void m_sessionDal_ConnectionStatusChanged(object sender, EventArgs e)
        {
            OnConnectionStatusChanged(e);
        }

        protected virtual void OnConnectionStatusChanged(EventArgs e)
        {
            ConnectionSampleCount++;
            EventHandler handler = ConnectionStatusChanged;
            if (handler != null) handler(this, e);
        }

        #endregion Offline/run in background maintaining

        /// <summary>
        /// Puts the jobs (and each route's jobs) in the order of their sequences.
        /// </summary>
        public void ReOrderAllJobs()
        {
            ReOrderJobsForRoutes();
            ReOrderJobs();
        }

        /// <summary>
        /// The jobs get the sequences given (the back office's or the driver's order).
        /// </summary>
        public void ReOrderAllJobs(Dictionary<Job, int> jobs)
        {
            ReOrderJobs(jobs);
        }

        /// <summary>
        /// The session's jobs in the order of their sequences, kept where equal; the job list and
        /// the map follow.
        /// </summary>
        private void ReOrderJobs()
        {
            var ordered = m_jobs.Select((job, index) => new { job, index }).OrderBy(x => x.job.Sequence).ThenBy(x => x.index).Select(x => x.job).ToList();
            m_jobs.RePopulateList(ordered);
            OnJobSequenceChanged();
            OnInformJobList();
        }

        /// <summary>
        /// The jobs whose sequence changes are numbered anew, in order, moved there and saved to the
        /// back office as the session's job sequence.
        /// </summary>
        private void ReOrderJobs(Dictionary<Job, int> jobs)
        {
            var changed = jobs.Where(p => p.Key.Sequence != p.Value).ToList();
            foreach (var pair in jobs)
            {
                pair.Key.Sequence = pair.Value;
                pair.Key.SequenceDisplay = pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                pair.Key.Reordering = false;
            }
            // The moved jobs change places among themselves, where the first of them stood.
            var moved = jobs.Keys.OrderBy(j => j.Sequence).ToList();
            var rest = m_jobs.Where(j => !jobs.ContainsKey(j)).ToList();
            var at = jobs.Keys.Select(j => m_jobs.IndexOf(j)).DefaultIfEmpty(0).Min();
            rest.InsertRange(Math.Min(at, rest.Count), moved);
            m_jobs.RePopulateList(rest);
            ReOrderJobsForRoutes(jobs);
            JobSequence.Clear();
            JobSequence.AddRange(changed.Select(p => Tuple.Create(p.Key.JobNumber, p.Value)));
            if (CollectionDriver == DriverType.Normal && JobSequence.Count > 0)
                JobSequence.Save();
            OnJobSequenceChanged();
            OnInformJobList();
        }

        /// <summary>
        /// Each route's jobs follow the new sequences of its jobs given.
        /// </summary>
        private void ReOrderJobsForRoutes(IReadOnlyDictionary<Job, int> jobs)
        {
            foreach (var route in (m_routes ?? new List<Route>()).Where(r => r.Jobs.Any(jobs.ContainsKey)))
                route.Jobs.Sort((a, b) => a.Sequence.CompareTo(b.Sequence));
        }

        private void ReOrderJobsForRoutes()
        {
            foreach (var route in m_routes ?? new List<Route>())
                route.Jobs.Sort((a, b) => a.Sequence.CompareTo(b.Sequence));
        }

        /// <summary>
        /// The job list is built again from the jobs, and its screens are told.
        /// </summary>
        public void ReloadJobList()
        {
            ResetJobSites();
            OnInformJobList();
        }

        public void ActivatedEba(bool activated, string documentId, int routeId, string wasteFlowNumber, int order = 0, int orderline = 0)
        {
            m_sessionDal.ActivatedEBA(activated, documentId, routeId, wasteFlowNumber, order, orderline);
        }

        /// <summary>The transport document of the waste flow, from the routes or the jobs; null when none holds it.</summary>
        public EBA.EbaInfo GetEbaInfoByWfn(string wasteFlowNumber)
        {
            return m_routes.Where(r => r.EbaDocuments != null).SelectMany(r => r.EbaDocuments.Values)
                .Concat(m_jobs.Where(j => j.Extra != null && j.Extra.EbaDocument != null).Select(j => j.Extra.EbaDocument))
                .FirstOrDefault(e => e.WfnNr == wasteFlowNumber);
        }

        public void ReportContainerLocation(JobAddress address)
        {
            m_sessionDal.RegisterContainerPlacement(address);
        }

        /// <summary>
        /// The customer signed the job: the signature goes to the back office and the job is saved.
        /// </summary>
        public void ReportSignature(Job job)
        {
            CheckJobParameter(job);
            m_sessionDal.ReportSignature(job);
            SaveJob(job);
        }

        public System.Collections.Generic.List<Dalvaria.WasteOnBoard.Model.Questionnaire.Questionnaire> Questionnaires { get; set; }
        
        #region Tip

        /// <summary>
        /// Asks the back office for the route as it is to be driven; UpdateRouteTrail tells when its
        /// legs have come.
        /// </summary>
        public void RetreiveDrivenRoute(Route route)
        {
            m_sessionDal.RequestPreDrivenRoute(route);
        }

        #endregion

        #region First and last evacuation

        /// <summary>
        /// A route must be non-null and have at least one job of the session. Otherwise it throws
        /// before anything is reported.
        /// </summary>
        public void ReportFirstEvacuation(Route route)
        {
            if (route == null)
                throw new ArgumentNullException("route");

            if (!m_jobs.Any(j => j.RouteId == route.RouteUniqueId))
                throw new InvalidOperationException("This route doesn't have any job.");

            route.StartTimeEvacuation = DateTime.Now;
            m_sessionDal.FirstEvacuation(route);
        }

        public void ReportLastEvacuation(Route route)
        {
            if (route == null)
                throw new ArgumentNullException("route");

            if (!m_jobs.Any(j => j.RouteId == route.RouteUniqueId))
                throw new InvalidOperationException("This route doesn't have any job.");

            route.EndTimeEvacuation = DateTime.Now;
            m_sessionDal.LastEvacuation(route);
        }

        JobUndoDetail m_undoJobDetail = new JobUndoDetail();
        JobSequenceList m_jobSequence;

        /// <summary>
        /// The evacuations and failures of household jobs, kept for undo.
        /// </summary>
        public JobUndoDetail UndoJobDetail { get { return m_undoJobDetail; } }

        /// <summary>
        /// Sequence changes of the session's jobs.
        /// </summary>
        public JobSequenceList JobSequence { get { return m_jobSequence ?? (m_jobSequence = new JobSequenceList(this)); } }

        public DriverType CollectionDriver { get; set; }

        internal void SaveJobSequence()
        {
            m_sessionDal.UpdateSequences(m_jobs.Where(j => JobSequence.Any(t => t.Item1 == j.JobNumber)).ToList());
        }

        public void ReportFirstEvacuation(Job job)
        {
            if (job == null)
                throw new ArgumentNullException("job");

            m_sessionDal.FirstEvacuation(job);
        }

        public void ReportLastEvacuation(Job job)
        {
            if (job == null)
                throw new ArgumentNullException("job");

            m_sessionDal.LastEvacuation(job);
        }

        #endregion

        public DateTime? LogOffTime { get { return m_sessionDal.LogoffTime; } set { m_sessionDal.LogoffTime = value; } }

        #region Update Route Trail

        [field: NonSerialized]
        public event EventHandler OnRouteTrailUpdate;

        public void UpdateRouteTrail()
        {
            OnRouteTrailUpdate?.Invoke(this, EventArgs.Empty);
        }

        #endregion Update Route Trail

        /// <summary>
        /// The gully reported last.
        /// </summary>
        public Dalvaria.WasteOnBoard.Model.Gully.Gully Gully { get; private set; }

        public void ReportGully(Dalvaria.WasteOnBoard.Model.Gully.Gully gully)
        {
            if (gully == null)
                throw new ArgumentNullException("gully");

            Gully = gully;
            m_sessionDal.RegisterGully(gully);
        }
    }
}
