/*
 * Models the fleet manager's side of vehicle tracking. Truck caches one vehicle's device, driver,
 * route and position; setting Location moves the old position into PrevLocation and recomputes
 * IsStopped, and Refresh copies a fresh row for the same truck number from the session data layer.
 * A GPS trail load runs on one BackgroundWorker per truck at a time, and GpsTrailLoading is true
 * while that worker exists. TruckCollection inserts at the front. FleetManagerSession holds the
 * login worker, status and selected truck and raises change events, while ManagerLoginInfo and
 * TruckGroup carry login details and named groups of trucks.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Track = Dalvaria.WasteOnBoard.Model.GpsTrack.Track;

#endregion

namespace Dalvaria.WasteOnBoard.Model.Fleet
{
    [Serializable]
    public partial class Truck : IPropertyNotifier
    {
        //
        // Session properties
        //
        private IFleetManagerSessionDal m_sessionDal;

        /// <summary>
        /// Passed as the worker argument of a GPS trail load; of its constructor arguments only the
        /// append flag is stored.
        /// </summary>
        public class LoadGpsTrailWorkArgument
        {
            public readonly bool AppendMode;

            public LoadGpsTrailWorkArgument(DateTime start, DateTime end, bool appendMode)
            {
                AppendMode = appendMode;
            }
        }

        //
        // Cache
        //
        private int? m_index;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_truckNo;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_driverName;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int? m_driverNo;
        private DateTime m_utcDateTime;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_servCodes;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_liftType;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_routeNo;
        private DateTime m_routeDate;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool m_isLoggedOn;
        private DateTime m_lastConnectedDateTime;
        private DateTime m_logoffDateTime;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_logoffReason;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_mdtNo;
        /// <summary>
        /// IsReporting is true whenever this holds a time.
        /// </summary>
        private DateTime? m_lastReportTime;

        /// <summary>
        /// Derived by UpdateSpeed each time Location is set.
        /// </summary>
        private bool m_isStopped;
        private bool m_hasMajorUpdate;

        /// <summary>
        /// The newest position; the Location setter moves the one before it into m_prevLocation.
        /// </summary>
        private LocationData m_location;
        private LocationData m_prevLocation;

        private DriverMessageCollection m_driverMessages;

        private bool m_driverMessageDisplayed;

        //
        // The code infrastructure for GPS trail related functions. The work is done dynamically, so we need to 
        // dynamically create the background task.
        //
        [NonSerialized]
        private BackgroundWorker m_loadGpsTrailWorker;

        private bool m_gpsTrailVisible;

        private string m_lastGpsTrailError;

        // The gps trail that this truck went through.
        [NonSerialized]
        private Track m_gpsTrack;


        #region Initialization

        private static readonly string LogSource = null;

        /// <summary>
        /// The collection the truck reports property changes to; not serialized, so SetCollection
        /// has to be called again after deserialization before OnPropertyUpdated is used.
        /// </summary>
        [NonSerialized]
        private IObservableCollection m_collection;


        /// <summary>
        /// Only the message list is created; the position, trail, collection and data layer all
        /// start null.
        /// </summary>
        public Truck()
        {
            m_driverMessages = new DriverMessageCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The data layer that Refresh and GetGpsTrail need; when it is null, Refresh keeps the
        /// cached values and GetGpsTrail throws.
        /// </summary>
        internal IFleetManagerSessionDal SessionDal
        {
            set { m_sessionDal = value; }
        }


        public int? Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        public string TruckNo
        {
            get { return m_truckNo; }
            set { m_truckNo = value; }
        }
        public string DriverName
        {
            get { return m_driverName; }
            set { m_driverName = value; }
        }
        public int? DriverNo
        {
            set { m_driverNo = value; }
        }
        /// <summary>The vehicle's odometer (km) and hour meter readings.</summary>
        public int Kilometreage { get; set; }
        public int HourReading { get; set; }
        /// <summary>The vehicle's transport class (Id and code) and the drivers endorsed to drive it.</summary>
        public Code TransportClass { get; set; }
        public List<DriversTeam.Driver> EndorsedDrivers { get; set; }
        public DateTime UTCDateTime
        {
            get { return m_utcDateTime; }
            set { m_utcDateTime = value; }
        }
        public string ServCodes
        {
            set { m_servCodes = value; }
        }
        public string LiftType
        {
            set { m_liftType = value; }
        }
        public string RouteNo
        {
            get { return m_routeNo; }
            set { m_routeNo = value; }
        }
        public DateTime RouteDate
        {
            set { m_routeDate = value; }
        }
        public bool IsLoggedOn
        {
            get { return m_isLoggedOn; }
            set { m_isLoggedOn = value; }
        }
        public DateTime LastConnectedDateTime
        {
            set { m_lastConnectedDateTime = value; }
        }
        public DateTime LogoffDateTime
        {
            set { m_logoffDateTime = value; }
        }
        public string LogoffReason
        {
            set { m_logoffReason = value; }
        }
        /// <summary>
        /// The number of the device (mobile data terminal) the truck has; the back office's
        /// truck list tells it.
        /// </summary>
        public string MDTNo
        {
            get { return m_mdtNo; }
            set { m_mdtNo = value; }
        }

        /// <summary>
        /// The vehicle's model, shown beside its number; null while unknown.
        /// </summary>
        public string ModelNumber { get; set; }

        public bool IsStopped
        {
            get { return m_isStopped; }
        }

        public bool IsReporting
        {
            get { return m_lastReportTime != null; }
        }

        public bool HasMajorUpdates
        {
            get { return m_hasMajorUpdate; }
        }

        public bool LocationIsValid
        {
            get
            {
                // A zero latitude or longitude counts as no fix; for example (0, 151.2) is
                // invalid.
                return (m_location != null && m_location.Latitude != 0 && m_location.Longitude != 0);
            }
        }

        public LocationData Location
        {
            set
            {
                // The previous value is saved first so UpdateSpeed can compare the two positions;
                // setting null keeps the old position as previous and makes IsStopped false.
                m_prevLocation = m_location;
                m_location = value;

                UpdateSpeed();
            }
        }

        public LocationData PrevLocation
        {
            get { return m_prevLocation; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A truck is stopped when its position reports no speed, or, without a speed, when it has not
        /// moved since the position before.
        /// </summary>
        private void UpdateSpeed()
        {
            // Example: with no speed, a previous fix of (-33.8, 151.2) and a new fix of (-33.8,
            // 151.2) give stopped; a speed of 12 gives moving whatever the positions; a first fix
            // without a speed gives moving because there is no previous one.
            m_isStopped = m_location != null && (m_location.Speed.HasValue ? m_location.Speed.Value == 0
                : m_prevLocation != null && m_prevLocation.Latitude == m_location.Latitude && m_prevLocation.Longitude == m_location.Longitude);
        }




        private void OnUpdated()
        {
            if (Updated != null)
                Updated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the truck's row again from the truck tracking service it came with: its device,
        /// driver, route and position. Without the service, or when the service does not list
        /// the truck, it keeps what it has.
        /// </summary>
        public void Refresh()
        {
            var trucks = new List<Truck>();
            // A non-null return from GetTruckList is taken as a failure and the truck keeps its
            // values; otherwise the row is matched by truck number, and no match also keeps them.
            var row = m_sessionDal == null || m_sessionDal.GetTruckList(trucks) != null ? null : trucks.Find(t => t.m_truckNo == m_truckNo);
            if (row == null)
                return;
            // Only device, driver, route and position are copied; odometer, hour reading, model
            // and the other fields stay as they were.
            m_mdtNo = row.m_mdtNo;
            m_driverNo = row.m_driverNo;
            m_driverName = row.m_driverName;
            m_routeNo = row.m_routeNo;
            // Goes through the setter, so the current position becomes PrevLocation and IsStopped
            // is recomputed before Updated is raised.
            Location = row.m_location;
            OnUpdated();
        }

        [field: NonSerialized]
        public event EventHandler Updated;

        #endregion

        #region GPS Trail

        public void GetGpsTrailIncreamentally()
        {
            // Loads from the end of the trail already held up to now, in append mode; GpsTrail has
            // to be set first because its end time is read.
            GetGpsTrailTimeRange(m_gpsTrack.Info.EndTime, DateTime.Now, true);
        }

        /// <summary>
        /// Get gps trail for a whole day for a truck.
        /// 
        /// Note:
        /// 
        /// The time parameter may contain time part, and should be dealt as well. Actually the time part does 
        /// not hurt, just the time part is ignored.
        /// </summary>
        /// <param name="date"></param>
        public void GetGpsTrail(DateTime date)
        {
            // Only the whole-day load checks for the data layer before starting.
            if (m_sessionDal == null)
                throw new InvalidOperationException("Session Dal is not setup. In setup.");

            // Any time on a day gives that day's midnight as start and one tick before the next
            // midnight as end, so the whole day is covered and the time part has no effect.
            DateTime startTime = date.Date;
            DateTime endTime = date.Date.AddDays(1).AddTicks(-1);

            GetGpsTrailTimeRange(startTime, endTime, false);
        }

        private void GetGpsTrailTimeRange(DateTime startTime, DateTime endTime, bool appendMode)
        {
            // One load per truck at a time; the completed handler clears the worker, and only
            // after that can another load start.
            if (m_loadGpsTrailWorker != null)
                throw new InvalidOperationException("Another load task is already in progress.");

            // Prepare a separated thread for doing the background loading. It has to be a new thread as mdt query
            // will block the UI. 
            m_loadGpsTrailWorker = new BackgroundWorker();
            m_loadGpsTrailWorker.DoWork += DoLoadGpsTrail;
            m_loadGpsTrailWorker.RunWorkerCompleted += DoLoadGpsTrailWorkerCompleted;

            // Pass the state of how data is merge to the truck.
            m_loadGpsTrailWorker.RunWorkerAsync(new LoadGpsTrailWorkArgument(startTime, endTime, appendMode));
        }

        private void DoLoadGpsTrail(object sender, DoWorkEventArgs e)
        {
        }

        private void DoLoadGpsTrailWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clearing the worker ends the load for GpsTrailLoading and lets the next load start,
            // whatever the outcome of the work.
            m_loadGpsTrailWorker = null;
        }

        [field: NonSerialized]
        public event EventHandler GpsTrailLoadStarted;

        [field: NonSerialized]
        public event EventHandler<GpsTrailLoadEndedEventArgs> GpsTrailLoadEnded;

        private void OnGpsTrailLoadStarted()
        {
            if (GpsTrailLoadStarted != null)
                GpsTrailLoadStarted(this, EventArgs.Empty);
        }

        private void OnGpsTrailLoadEnded(GpsTrailLoadEndedEventArgs result)
        {
            if (GpsTrailLoadEnded != null)
                GpsTrailLoadEnded(this, result);
        }

        [field: NonSerialized]
        public event EventHandler TrackUpdated;

        private void OnTrackUpdated()
        {
            if (TrackUpdated != null)
                TrackUpdated(this, EventArgs.Empty);
        }

        public bool GpsTrailLoading
        {
            // True from the start of a load until its completed handler runs.
            get { return m_loadGpsTrailWorker != null; }
        }

        public bool GpsTrailVisible
        {
            get { return m_gpsTrailVisible; }
            set
            {
                // Setting the same value again raises no event.
                if (value != m_gpsTrailVisible)
                {
                    m_gpsTrailVisible = value;

                    // Notify the map to redraw the route if the gps trail is being visualized.

                    OnGpsTrailVisibleChanged();
                }
            }
        }

        public string LastGpsTrailError
        {
            get { return m_lastGpsTrailError; }
        }

        [field: NonSerialized]
        public event EventHandler GpsTrailVisibleChanged;

        private void OnGpsTrailVisibleChanged()
        {
            if (GpsTrailVisibleChanged != null)
                GpsTrailVisibleChanged(this, EventArgs.Empty);
        }

        public Track GpsTrail
        {
            get { return m_gpsTrack; }
            set { m_gpsTrack = value; }
        }

        #endregion

        #region Driver Messages

        /// <summary>
        /// List of messages that received, dispatched, and sent to the truck.
        /// </summary>
        public DriverMessageCollection DriverMessages
        {
            get { return m_driverMessages; }
        }

		public bool DriverMessageDisplayed
		{
			set { m_driverMessageDisplayed = value; }
		}

		public void MarkAllDriverMessagesAsRead()
        {
            // Marks each message read in place; the list itself does not change.
            foreach (DriverMessage msg in DriverMessages)
            {
                msg.IsUnread = false;
            }
        }

		#endregion
		public void SetCollection(IObservableCollection collection)
		{
			m_collection = collection;
		}

		public IObservableCollection GetCollection()
		{
			return m_collection;
		}

		public void OnPropertyUpdated(string propName, object oldValue)
		{
			// Needs SetCollection to have been called first; the event carries this truck, the
			// property name and its old value.
			m_collection.RaiseItemPropertyUpdatedEvent(new ItemPropertyUpdatedEventArgs(this, propName, oldValue));
		}
	}

	[Serializable]
	[DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class TruckCollection : ObservableCollectionBase<Truck>
	{
		public TruckCollection()
		{ }


		/// <summary>
		/// Adds to the front, so the newest truck sits at index 0.
		/// </summary>
		public void Add(Truck item)
		{
			base.Insert(0, item);
		}

		public void AddRange(IEnumerable<Truck> items)
		{
			// Each item is inserted at the front directly into Items, so a range A, B, C ends as
			// C, B, A ahead of the older trucks, and one change notification follows the whole
			// loop.
			foreach (Truck i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public void AddRange(TruckCollection items)
		{
			// Same front insertion and single notification as the overload above.
			foreach (Truck i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public Truck this[int index]
		{
			get { return base[index]; }
			// Setting goes through SetItem and replaces the truck at that index.
			set { base.SetItem(index, value); }
		}

		public void Remove(Truck item)
		{
			base.Remove(item);
		}

		public void Insert(int index, Truck item)
		{
			base.Insert(index, item);
		}
    }

    /// <summary>
    /// Maintains instance for fleet manager's session. 
    /// 
    /// Responsible for manage the data communication among the management client, driver client, and Fleet Management Web Service.
    /// </summary>
    public partial class FleetManagerSession
    {
        //
        //
        // Session properties
        //
        //
        private IFleetManagerSessionDal m_sessionDal;


        //
        // 
        // Updating trucks
        //
        //
        private Timer m_timer;
        private int m_refreshInternval;
        /// <summary>
        /// The login worker; non-null only while a login is running.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;

        //
        //
        // Session data properties
        //
        //
        private ManagerLoginInfo m_loginInfo;
        private SessionStatus m_status;
        private List<Truck> m_trucks;
        private List<TruckGroup> m_trucksInGroups;
        private Truck m_selectedTruck;
        
        private BackgroundWorker m_driverMessageWorker;

        private static string LogSource = null;


        /// <summary>
        /// The data layer can be given here or replaced later through SessionDal.
        /// </summary>
        public FleetManagerSession(IFleetManagerSessionDal sessionDal)
        {
            m_sessionDal = sessionDal;
        }

        public IFleetManagerSessionDal SessionDal
        {
            set { m_sessionDal = value; }
        }

        public int RefreshInternval
        {
            set { m_refreshInternval = value; }
        }



        #region Timer

        private void StartTimer()
        {
        }

        private void StopTimer()
        {
            // Disposes the timer and clears the field, so a second call does nothing.
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
        }

        private void OnTimerCallback(object state)
        {
        }

        #endregion Timer

        #region Updating

        /// <summary>
        /// Updates truck from backend
        /// </summary>
        private void UpdateAllTrucks()
        {

        }

        private void DispatchMessagesToTrucks(List<DriverMessage> messages)
        {
        }

        private void RegroupTrucks(List<Truck> trucks)
        {
            // TrucksInGroups gets a new list object, so a caller still holding the old list keeps
            // the old groups.
            List<TruckGroup> groups = new List<TruckGroup>();

            m_trucksInGroups = groups;
        }

        public void RefreshTruckList()
        {

        }
        #endregion Updating

        #region Session Management

        /// <summary>
        /// Gets login information used to create the session.
        /// </summary>
        public ManagerLoginInfo LoginInfo
        {
            get { return m_loginInfo; }
        }

        #region Login

        public void StartLogin(ManagerLoginInfo info, EventHandler<LoginEventArgs> onCompleted)
        {
            // The worker is cleared when the login ends, so only a login still running makes a
            // second call throw.
            if (m_backgroundWorker == null)
            {
                m_backgroundWorker = new BackgroundWorker();
                m_backgroundWorker.DoWork += DoLogin;
                m_backgroundWorker.RunWorkerCompleted += (s, e) =>
                {
                    // Cleared before the callback runs, so the callback itself can start a new
                    // login.
                    m_backgroundWorker = null;
                    // Success means DoLogin raised no error; the message is that error's text, and
                    // null on success.
                    if (onCompleted != null)
                        onCompleted(this, new LoginEventArgs(e.Error == null, e.Error == null ? null : e.Error.Message));
                };

                // The login info reaches DoLogin as the work argument.
                m_backgroundWorker.RunWorkerAsync(info);
            }
            else
            {
                throw new InvalidOperationException("Another login proccess is already in progress.");
            }
        }

        private void DoLogin(object sender, DoWorkEventArgs e)
        {
        }

        #endregion

        public void Logoff()
        {
            // Stops and disposes the refresh timer; the session status is not changed here.
            StopTimer();
        }

        public SessionStatus Status
        {
            set
            {
                // Only a real change raises StatusChanged, and the new value is stored first so
                // handlers reading the session see it; the event carries both the old and new
                // status.
                if (value != m_status)
                {
                    var old = m_status;
                    m_status = value;

                    OnStatusChange(old);
                }
            }
        }

        [field: NonSerialized]
        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        private void OnStatusChange(SessionStatus old)
        {
            if (StatusChanged != null)
                StatusChanged(this, new StatusChangedEventArgs(old, m_status));
        }

        [field: NonSerialized]
        public event EventHandler DataSyncStarted;

        [field: NonSerialized]
        public event EventHandler DataSyncEnded;

	    private void OnDataSyncStarted()
	    {
		    if(DataSyncStarted != null)
				DataSyncStarted(this, EventArgs.Empty);
	    }

		private void OnDataSyncEnded()
		{
			if (DataSyncEnded != null)
				DataSyncEnded(this, EventArgs.Empty);
		}
    	#endregion

        #region Properties

        public List<Truck> Trucks
        {
            // The session's own list, not a copy, so changes made through it change the session's
            // trucks.
            get { return m_trucks; }
        }

        public List<TruckGroup> TrucksInGroups
        {
            get { return m_trucksInGroups; }
        }

        public Truck SelectedTruck
        {
            set
            {
                // Compares by reference; selecting the same truck again raises no event.
                if (m_selectedTruck != value)
                {
                    m_selectedTruck = value;
                    
                    OnSelectedTruckChanged();
                }
            }
        }

        [field: NonSerialized]
        public event EventHandler SelectedTruckChanged;

        private void OnSelectedTruckChanged()
        {
            if (SelectedTruckChanged != null)
                SelectedTruckChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Error Notification

        [field: NonSerialized]
        public event EventHandler ErrorOccured;

        private void OnErrorOccured(string error)
        {
        
        }

        #endregion

        #region TruckList Changed

        [field: NonSerialized]
        public event EventHandler TruckListUpdated;

        private void OnTruckListUpdated()
        {
            if (TruckListUpdated != null)
                TruckListUpdated(this, EventArgs.Empty);
        }

        #endregion

        #region Sending Messages

	    private void EnsureOutgoingMessageIsValid(DriverMessage message)
	    {
	    
	    }

	    [field: NonSerialized]
	    public event EventHandler<DriverMessageEventArgs> SendMessageStarted;

        [field: NonSerialized]
        public event EventHandler<DriverMessageEventArgs> SendMessageEnded;

        public void SendMessagesToDriver(DriverMessage message, Truck truck)
        {
            
        }

        private void DoSendDriverMessage(object sender, DoWorkEventArgs e)
        {
            
        }


        private void SendDriverMessageCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public void SendMessagesToDrivers(DriverMessage messageTemplate, List<Truck> trucks)
        {
        }
	    #endregion
    }



    [Serializable]
    public class ManagerLoginInfo
    {
        /// <summary>
        /// Supplies default filename to save login info. 
        /// 
        /// The caller can override this file name.
        /// </summary>
        public static string DefaultFilename = null;

        public string CompanyId;
        public string MdtId;
        public string UserName;
        public string Password;

        /// <summary>
        /// If true, when login succeeds, the login credential will be saved.
        /// </summary>
        public bool RememberPassword;


        public ManagerLoginInfo()
        {
            
        }


        public void SaveToFile(string filename)
        {
            
        }
    }

    /// <summary>
    /// Used to capture the array of drivers in group.
    /// </summary>
    public class TruckGroup
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_name;
        private string m_caption;
        private List<Truck> m_trucks;

        /// <summary>
        /// The name is set here; Trucks starts empty and callers fill it through the returned list,
        /// since the class has no add method.
        /// </summary>
        public TruckGroup(string name)
        {
            m_name = name;
            m_trucks = new List<Truck>();
        }


        public string Name
        {
            set { m_name = value; }
        }
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public List<Truck> Trucks
        {
            get { return m_trucks; }
        }
    }
}
