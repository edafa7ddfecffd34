using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
    #region Drivers Team

    [Serializable]
    public partial class DriversTeamModel
	{
		/// <summary>
		/// The team has at most this many co-drivers beside the current driver.
		/// </summary>
		private const int MaxNumberOfCoDrivers = 3;

		public static readonly string ErrDriverMustWork;
		/// <summary>
		/// Shared text for the whole app; changing it changes every place that shows it.
		/// </summary>
		public static readonly string NoInternetConnection = "No Internet connection available.";

		/// <summary>
		/// Label for the choice that covers every driver instead of one.
		/// </summary>
		public static readonly string WholeTeam = "All Drivers";

		#region Instance Fields

		private bool _inProgress;

		readonly List<Driver> _drivers;

        #endregion

        #region Properties

		public String TeamCode { get; set; }

        /// <summary>
        /// Set while the dispatcher has still to confirm a change of the team.
        /// </summary>
        public bool DriverChangePending { get; set; }

        public bool CurrentBreakIsAtHomeBase { get; set; }

        DateTime? currentBreakStartTime;

        public DateTime? CurrentBreakStartTime
        {
            get { return currentBreakStartTime; }
            set
            {
				currentBreakStartTime = value;
            }
        }

        /// <summary>
        /// Not serialized, so after deserialization this reads false and the event handlers have to
        /// be hooked again.
        /// </summary>
        [field: NonSerialized]
        public bool EventsHooked { get; set; }

        #endregion

        #region Events

        #region CoDriver Removing - Removed
        /// <summary>
        /// Events come in pairs: the -ing event comes with the request and the -ed event comes with
        /// the outcome passed to the matching On... method.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<RemoveCoDriverEventArgs> CoDriverRemoving;
		[field: NonSerialized]
		public event EventHandler<CoDriverRemovedEventArgs> CoDriverRemoved;
		#endregion

		#region CoDriver Adding - Added
		[field: NonSerialized]
		public event EventHandler<AddCoDriverEventArgs> CoDriverAdding;
		[field: NonSerialized]
		public event EventHandler<CoDriverAddedEventArgs> CoDriverAdded;
		#endregion

		#region DriverChanging - DriverChanged
		[field: NonSerialized]
		public event EventHandler<ChangeDriverEventArgs> DriverChanging;
		[field: NonSerialized]
		public event EventHandler<DriverTeamChangedEventArgs> DriverChanged;
		#endregion

		#region Back End Action Started - Stopped
		/// <summary>
		/// Lets the UI show and hide a busy state around backend calls.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<BackEndActionStartedEventArgs> BackEndActionStarted;
		[field: NonSerialized]
		public event EventHandler BackEndActionStopped;
        #endregion

        #region Driver Break Starting - Ending

        [field: NonSerialized]
        public event EventHandler<DriverBreakEventArgs> DriverBreakStarting;
        [field: NonSerialized]
        public event EventHandler<DriverBreakResultEventArgs> DriverBreakStarted;

        [field: NonSerialized]
        public event EventHandler<DriverBreakEventArgs> DriverBreakEnding;
        [field: NonSerialized]
        public event EventHandler<DriverBreakResultEventArgs> DriverBreakEnded;

        #endregion

        #region Team Break Starting - Ending

        [field: NonSerialized]
        public event EventHandler<TeamBreakEventArgs> TeamBreakStarting;
        [field: NonSerialized]
        public event EventHandler<TeamBreakResultEventArgs> TeamBreakStarted;

        [field: NonSerialized]
        public event EventHandler<TeamBreakEventArgs> TeamBreakEnding;
        [field: NonSerialized]
        public event EventHandler<TeamBreakResultEventArgs> TeamBreakEnded;

        #endregion

        #endregion

        #region Getters from properties collection

        public Driver CurrentDriver{get{return null;}}
        /// <summary>
        /// Each of these getters runs a new query over the drivers on every read; cache the result
        /// in loops.
        /// </summary>
        public List<Driver> ValidDrivers { get { return _drivers.Where(i => i.IsValid).ToList(); } }
        /// <summary>
        /// A co-driver is any valid driver who is not the current driver.
        /// </summary>
        public List<Driver> ValidCoDrivers { get  { return _drivers.Where(i => i.IsValid && !i.IsCurrentDriver).ToList(); } }
        public int QuantityValidCoDrivers { get { return ValidCoDrivers.Count; } }
        public int QuantityValidDrivers { get { return _drivers.Where(i => i.IsValid).Count(); } }
        public int QuantityValidDriversInBreak { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.InBreak).Count();  } }
        /// <summary>
        /// Counts valid non-current drivers whose activity is Working.
        /// </summary>
        public int QuantityValidCoDriversInPause { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.Working && !i.IsCurrentDriver).Count(); } }
        /// <summary>
        /// Counts the valid current driver only when working, so the result is 0 or 1 when there is
        /// one current driver.
        /// </summary>
        public int QuantityValidDriversWorking { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.Working && i.IsCurrentDriver).Count(); } }
        /// <summary>
        /// True only when the current driver is valid and on a break; breaks taken by co-drivers do
        /// not count.
        /// </summary>
        public bool DriverInBreak { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.InBreak && i.IsCurrentDriver).Any(); } }
        /// <summary>
        /// True when there is more than one valid driver, meaning the current driver plus at least
        /// one co-driver.
        /// </summary>
        public bool MultipleTeamMembers { get { return ValidDrivers.Count() > 1; } }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The team of a shift starts with the driver who logged on, its first driver.
        /// </summary>
        public DriversTeamModel(string teamCode, int driverId, string driverName)
		{
			TeamCode = teamCode;
			_drivers = new List<Driver> { new Driver(1, driverId, driverName, true) };
        }

		#endregion

		#region Public Methods

        #region Alignment CoDriver With CurrentDriver

        public void AlignCoDriverToCurrentDriver(Driver.DriverActivity activity, bool isSelected)
        {
        }

        #endregion

        #region ReInitializeBreak

        public void ReInitializeBreak(bool atHomeBase)
        {
	        return;
        }

        #endregion

        #region AddInitialCoDriver

        public void AddInitialCoDriver(int sequenceNumber, int id, string name)
		{
		}

		#endregion

		#region RemoveCoDriver

		public void RemoveCoDriver(Driver driver)
		{
			return;
		}

		/// <summary>
		/// Takes the backend result for a removal; errorMessage is meant to be read when
		/// isSuccessfullyRemoved is false.
		/// </summary>
		public void OnCoDriverRemoved(
			bool isSuccessfullyRemoved,
			int driverSequenceNumber,
			string errorMessage)
		{
			return;
		}

		#endregion

		#region AddCoDriver

		public void AddCoDriver(Driver driver)
		{
			return;
		}

		/// <summary>
		/// Takes the backend result for an addition.
		/// </summary>
		public void OnCoDriverAdded(
			bool isSuccessfullyAdded,
			Driver driver,
			string errorMessage)
		{
			return;
		}

        #endregion

        #region ChangeDriver

        public void ChangeDriver(int newDriverNumber)
        {
        }

        /// <summary>
        /// Takes the backend result of ChangeDriver, with the new driver given by sequence number.
        /// </summary>
        public void OnDriverChanged(
			bool isSuccessfullyChanged,
			int sequenceNumberNewDriver,
			string errorMessage)
		{
			return;
		}

        #endregion

        #region Break

        #region Team Breaks

        #region Enum Choices for Break process

        private void StartWholeTeamBreak(bool atHomeBase)
        {
			return;
        }

        private void EndWholeTeamBreak(bool atHomeBase, Driver currentDriver)
        {
			return;
        }


        private void UpdateCodriversBreakRegistration(
					bool atHomeBase,
					IEnumerable<Driver> codrivers,
					bool updateStartTimeDriver)
        {
	        return;
        }
        #endregion

        #region Driver Break registration

        public void BreakRegistration(bool atHomeBase)
        {
	        return;
        }

        private void EndTeamBreakAndReturnCodrivesInOriginalState(
			bool atHomeBase, Driver currentdriver)
        {
	        return;
        }

        #endregion

        #region Manual Break registration
        public void StartBreakForSelectedDrivers(bool atHomeBase)
        {
        }

        public void EndBreaks(List<Driver> drivers)
        {
	        return;
        }

        public void EndAllBreaks()
        {
	   
        }
        #endregion

        #region Responses from backend

        #region  

        /// <summary>
        /// Backend responses for breaks; the atHomeBase flag goes along with each response.
        /// </summary>
        public void OnBreakStartedForDriver(
			bool breakStartedSuccessfully,
			Driver driver,
			bool atHomeBase)
        {
	        return;
        }

        public void OnBreakEndedForDriver(
			bool breakEndedSuccessfully,
			Driver driver,
			bool atHomeBase)
        {
	        return;
        }

        public void OnBreakStartedForTeam(bool breakStartedSuccessfully, bool atHomeBase)
        {
	        return;
        }

        public void OnBreakEndedForTeam(bool breakEndedSuccessfully, bool atHomeBase)
        {
	        return;
        }
        #endregion

        #endregion
        #endregion

        #region Revert Team Break

        public void RevertTeamBreak(bool isBreak)
        {
			return;
        }

        #endregion

        #region Driver Break

        #region Send to backend

        private void StartBreakForDriver(Driver driver, bool atHomeBase, bool updateStartTime)
        {
   
		}

        private void EndBreakForDriver(Driver driver, bool atHomeBase, bool updateStartTime)
        {
   
		}

		#endregion

		#endregion

		#region Team Break

		private void StartBreakForTeam(bool atHomeBase, bool updateStartTime)
        {
        }

		/// <summary>
		/// The start time is passed in so the end of the break can be matched to the moment the
		/// break began.
		/// </summary>
		private void EndBreakForTeam(
			bool atHomeBase,
			bool updateInitTime,
			DateTime startTime)
        {
        }

		#endregion

		#endregion
		#endregion
	}
}
 #endregion
