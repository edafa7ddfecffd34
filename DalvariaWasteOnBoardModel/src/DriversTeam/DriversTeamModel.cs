/*
 * Keeps the driver team of a shift, with drivers keyed by sequence number and one current driver,
 * and tracks whether each driver is working or on a break. Every change is a request and a reply.
 * A public method sets local state and raises a ...ing event, and the back end's result comes back
 * through the matching On... method, which commits or rolls back and raises the ...ed event.
 * Co-driver and driver changes also raise BackEndActionStarted and BackEndActionStopped around the
 * request. CurrentActivity is the activity chosen for a driver and PrevActivity the one last
 * confirmed; break replies copy one into the other, so a failure brings back the confirmed state.
 * Team breaks set every valid driver at once, while driver breaks go one driver at a time.
 */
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
		/// AddCoDriver refuses once the valid co-drivers reach this count; AddInitialCoDriver does
		/// not check it.
		/// </summary>
		private const int MaxNumberOfCoDrivers = 3;

		public static readonly string ErrDriverMustWork;
		/// <summary>
		/// Break replies attach this error whenever the back end reports failure, whatever the
		/// cause.
		/// </summary>
		public static readonly string NoInternetConnection = "No Internet connection available.";

		public static readonly string WholeTeam = "All Drivers";

		#region Instance Fields

		private bool _inProgress;

		/// <summary>
		/// Every known driver, including pending co-drivers that have IsValid false; the getters
		/// below filter on IsValid.
		/// </summary>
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

        /// <summary>
        /// Start of the team break being requested or running. StartBreakForTeam sets it, and a
        /// successful team-break end or a reverted start clears it; replies use it as the TeamBreak
        /// start.
        /// </summary>
        public DateTime? CurrentBreakStartTime
        {
            get { return currentBreakStartTime; }
            set
            {
				currentBreakStartTime = value;
            }
        }

        /// <summary>
        /// Its backing field is not serialized, so after a restore this reads false.
        /// </summary>
        [field: NonSerialized]
        public bool EventsHooked { get; set; }

        #endregion

        #region Events

        #region CoDriver Removing - Removed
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

        /// <summary>
        /// The first valid driver flagged as current, or null if there is none.
        /// </summary>
        public Driver CurrentDriver { get { return _drivers.FirstOrDefault(i => i.IsValid && i.IsCurrentDriver); } }
        public List<Driver> ValidDrivers { get { return _drivers.Where(i => i.IsValid).ToList(); } }
        public List<Driver> ValidCoDrivers { get  { return _drivers.Where(i => i.IsValid && !i.IsCurrentDriver).ToList(); } }
        public int QuantityValidCoDrivers { get { return ValidCoDrivers.Count; } }
        public int QuantityValidDrivers { get { return _drivers.Where(i => i.IsValid).Count(); } }
        public int QuantityValidDriversInBreak { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.InBreak).Count();  } }
        /// <summary>
        /// Counts the valid co-drivers whose activity is Working.
        /// </summary>
        public int QuantityValidCoDriversInPause { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.Working && !i.IsCurrentDriver).Count(); } }
        public int QuantityValidDriversWorking { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.Working && i.IsCurrentDriver).Count(); } }
        public bool DriverInBreak { get { return _drivers.Where(i => i.IsValid && i.CurrentActivity == Driver.DriverActivity.InBreak && i.IsCurrentDriver).Any(); } }
        public bool MultipleTeamMembers { get { return ValidDrivers.Count() > 1; } }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The team of a shift starts with the driver who logged on, its first driver.
        /// </summary>
        public DriversTeamModel(string teamCode, int driverId, string driverName)
		{
			TeamCode = teamCode;
			// The driver who logs on gets sequence number 1 and starts valid and current.
			_drivers = new List<Driver> { new Driver(1, driverId, driverName, true) };
        }

		#endregion

		#region Public Methods

        #region Alignment CoDriver With CurrentDriver

        /// <summary>
        /// The co-drivers chosen with the current driver take the activity chosen for it.
        /// </summary>
        public void AlignCoDriverToCurrentDriver(Driver.DriverActivity activity, bool isSelected)
        {
            // Nothing changes unless isSelected is true, and only valid non-current drivers take
            // the activity.
            if (!isSelected)
                return;
            foreach (var codriver in ValidCoDrivers)
                codriver.CurrentActivity = activity;
        }

        #endregion

        #region ReInitializeBreak

        /// <summary>
        /// After a restore each driver's activity is the one its registered break tells.
        /// </summary>
        public void ReInitializeBreak(bool atHomeBase)
        {
            CurrentBreakIsAtHomeBase = atHomeBase;
            // Both activities are set to the same value, so afterwards IsModified is false for
            // every valid driver. A driver counts as on a break when DriverBreaksCurrent holds an
            // entry whose Driver is this same object.
            foreach (var driver in ValidDrivers)
                driver.CurrentActivity = driver.PrevActivity = DriverBreaksCurrent.Any(b => b.Driver == driver)
                    ? Driver.DriverActivity.InBreak : Driver.DriverActivity.Working;
        }

        #endregion

        #region AddInitialCoDriver

        /// <summary>
        /// A co-driver known from the start of the shift, at its sequence number.
        /// </summary>
        public void AddInitialCoDriver(int sequenceNumber, int id, string name)
		{
			// Replaces any driver already at that sequence number, valid or not, with a valid
			// co-driver.
			_drivers.RemoveAll(d => d.DriverSequenceNumber == sequenceNumber);
			_drivers.Add(new Driver(sequenceNumber, id, name, false));
		}

		#endregion

		#region RemoveCoDriver

		/// <summary>
		/// Asks for the co-driver to leave the shift; OnCoDriverRemoved takes the outcome.
		/// </summary>
		public void RemoveCoDriver(Driver driver)
		{
			OnBackEndActionStarted("Removing co-driver " + driver.DisplayName);
			// The driver stays in the list until OnCoDriverRemoved reports success.
			CoDriverRemoving?.Invoke(this, new RemoveCoDriverEventArgs(driver.Number.ToString(), driver.DriverSequenceNumber));
		}

		public void OnCoDriverRemoved(
			bool isSuccessfullyRemoved,
			int driverSequenceNumber,
			string errorMessage)
		{
			var driver = BySequence(driverSequenceNumber);
			// A failure or an unknown sequence number leaves the list unchanged; the event then
			// carries whatever driver was found, which may be null.
			if (isSuccessfullyRemoved && driver != null)
				_drivers.Remove(driver);
			OnBackEndActionStopped();
			CoDriverRemoved?.Invoke(this, new CoDriverRemovedEventArgs(isSuccessfullyRemoved, driver, errorMessage));
		}

		#endregion

		#region AddCoDriver

		/// <summary>
		/// Asks for the driver to join the shift at its sequence number; it counts as a co-driver
		/// once the back office confirms (OnCoDriverAdded).
		/// </summary>
		public void AddCoDriver(Driver driver)
		{
			// At the limit the request is refused at once through CoDriverAdded, with no back-end
			// events and no change to the list.
			if (QuantityValidCoDrivers >= MaxNumberOfCoDrivers)
			{
				CoDriverAdded?.Invoke(this, new CoDriverAddedEventArgs(false, driver, "A team has at most " + MaxNumberOfCoDrivers + " co-drivers."));
				return;
			}
			// The driver is held as an invalid, non-current entry until confirmed, so it stays out
			// of every valid count. RemoveAll drops an earlier pending entry at the same sequence
			// number but keeps a valid driver there.
			driver.IsValid = false;
			driver.IsCurrentDriver = false;
			_drivers.RemoveAll(d => d.DriverSequenceNumber == driver.DriverSequenceNumber && !d.IsValid);
			_drivers.Add(driver);
			OnBackEndActionStarted("Adding co-driver " + driver.Number);
			CoDriverAdding?.Invoke(this, new AddCoDriverEventArgs(driver.Number.ToString(), driver.DriverSequenceNumber));
		}

		public void OnCoDriverAdded(
			bool isSuccessfullyAdded,
			Driver driver,
			string errorMessage)
		{
			// Uses the pending entry at that sequence number, or else the given object, and
			// removes it either way; it is added back as valid only on success. Example: a pending
			// Number 17 with a reply of Number 0 keeps 17, and a reply Name of null keeps the
			// pending name.
			var added = _drivers.FirstOrDefault(d => d.DriverSequenceNumber == driver.DriverSequenceNumber && !d.IsValid) ?? driver;
			_drivers.Remove(added);
			if (isSuccessfullyAdded)
			{
				added.Number = driver.Number != 0 ? driver.Number : added.Number;
				added.Name = driver.Name ?? added.Name;
				added.IsValid = true;
				_drivers.Add(added);
			}
			OnBackEndActionStopped();
			CoDriverAdded?.Invoke(this, new CoDriverAddedEventArgs(isSuccessfullyAdded, added, errorMessage));
		}

        #endregion

        #region ChangeDriver

        /// <summary>
        /// The co-driver with this staff number is to become the driver.
        /// </summary>
        public void ChangeDriver(int newDriverNumber)
        {
            // Only a valid non-current driver can be chosen; otherwise DriverChanged reports
            // failure at once with sequence number 0 and no back-end events.
            var newDriver = ValidCoDrivers.FirstOrDefault(d => d.Number == newDriverNumber);
            if (newDriver == null)
            {
                DriverChanged?.Invoke(this, new DriverTeamChangedEventArgs(false, 0, newDriverNumber + " is no co-driver of the team."));
                return;
            }
            // Stays true until OnDriverChanged runs, whatever the outcome.
            DriverChangePending = true;
            OnBackEndActionStarted("Changing driver to " + newDriver.DisplayName);
            DriverChanging?.Invoke(this, new ChangeDriverEventArgs(newDriver.DriverSequenceNumber));
        }

        public void OnDriverChanged(
			bool isSuccessfullyChanged,
			int sequenceNumberNewDriver,
			string errorMessage)
		{
			var newDriver = BySequence(sequenceNumberNewDriver);
			if (isSuccessfullyChanged && newDriver != null)
				foreach (var driver in _drivers)
					driver.IsCurrentDriver = driver == newDriver;
			DriverChangePending = false;
			OnBackEndActionStopped();
			DriverChanged?.Invoke(this, new DriverTeamChangedEventArgs(isSuccessfullyChanged, sequenceNumberNewDriver, errorMessage));
		}

        #endregion

        #region Break

        #region Team Breaks

        #region Enum Choices for Break process

        /// <summary>
        /// Sets every valid driver to InBreak before the request and forces a fresh start time.
        /// PrevActivity stays as it was until OnBreakStartedForTeam confirms.
        /// </summary>
        private void StartWholeTeamBreak(bool atHomeBase)
        {
			foreach (var driver in ValidDrivers)
				driver.CurrentActivity = Driver.DriverActivity.InBreak;
			StartBreakForTeam(atHomeBase, true);
        }

        private void EndWholeTeamBreak(bool atHomeBase, Driver currentDriver)
        {
			foreach (var driver in ValidDrivers)
				driver.CurrentActivity = Driver.DriverActivity.Working;
			// The break start sent is that of CurrentTeamBreak, else the requested start time,
			// else now.
			EndBreakForTeam(atHomeBase, true, CurrentTeamBreak != null ? CurrentTeamBreak.Start : CurrentBreakStartTime ?? DateTime.Now);
        }

        /// <summary>
        /// Each co-driver whose chosen activity differs from its registered one starts or ends its
        /// own break.
        /// </summary>
        private void UpdateCodriversBreakRegistration(
					bool atHomeBase,
					IEnumerable<Driver> codrivers,
					bool updateStartTimeDriver)
        {
	        // Only drivers whose chosen activity differs from the confirmed one get a request:
	        // InBreak starts a break and Working ends one.
	        foreach (var codriver in codrivers.Where(d => d.IsModified).ToList())
	        {
		        if (codriver.CurrentActivity == Driver.DriverActivity.InBreak)
			        StartBreakForDriver(codriver, atHomeBase, updateStartTimeDriver);
		        else
			        EndBreakForDriver(codriver, atHomeBase, updateStartTimeDriver);
	        }
        }
        #endregion

        #region Driver Break registration

        /// <summary>
        /// The break of the whole team: it starts, or the one running ends.
        /// </summary>
        public void BreakRegistration(bool atHomeBase)
        {
	        // The team break runs while CurrentTeamBreak is set, so each call toggles it.
	        if (CurrentTeamBreak == null)
		        StartWholeTeamBreak(atHomeBase);
	        else
		        EndTeamBreakAndReturnCodrivesInOriginalState(atHomeBase, CurrentDriver);
        }

        /// <summary>
        /// The team break ends; co-drivers chosen to stay on a break go on with a break of their own.
        /// </summary>
        private void EndTeamBreakAndReturnCodrivesInOriginalState(
			bool atHomeBase, Driver currentdriver)
        {
	        // The co-drivers still chosen as InBreak are noted first, because EndWholeTeamBreak
	        // sets every valid driver to Working. They are then put back to InBreak and handed on
	        // with updateStartTime false.
	        var staying = ValidCoDrivers.Where(d => d.CurrentActivity == Driver.DriverActivity.InBreak).ToList();
	        EndWholeTeamBreak(atHomeBase, currentdriver);
	        foreach (var codriver in staying)
		        codriver.CurrentActivity = Driver.DriverActivity.InBreak;
	        UpdateCodriversBreakRegistration(atHomeBase, staying, false);
        }

        #endregion

        #region Manual Break registration
        /// <summary>
        /// The drivers chosen for a break (and not on one yet) start it.
        /// </summary>
        public void StartBreakForSelectedDrivers(bool atHomeBase)
        {
	        // Covers any valid driver chosen as InBreak, the current driver included; each one
	        // that differs from its confirmed activity gets its own break request with a new start
	        // time.
	        UpdateCodriversBreakRegistration(atHomeBase, ValidDrivers.Where(d => d.CurrentActivity == Driver.DriverActivity.InBreak), true);
        }

        /// <summary>
        /// The breaks running of these drivers end.
        /// </summary>
        public void EndBreaks(List<Driver> drivers)
        {
	        // Only drivers with an entry in DriverBreaksCurrent are handled, and null entries are
	        // skipped. Each is set to Working and ended using the stored home-base flag.
	        foreach (var driver in drivers.Where(d => d != null && DriverBreaksCurrent.Any(b => b.Driver == d)).ToList())
	        {
		        driver.CurrentActivity = Driver.DriverActivity.Working;
		        EndBreakForDriver(driver, CurrentBreakIsAtHomeBase, true);
	        }
        }

        /// <summary>
        /// The team break, else every driver's break, ends.
        /// </summary>
        public void EndAllBreaks()
        {
	        // The team break ends with its own home-base flag rather than the stored one.
	        if (CurrentTeamBreak != null)
		        EndWholeTeamBreak(CurrentTeamBreak.AtHomeBase, CurrentDriver);
	        else
		        EndBreaks(DriverBreaksCurrent.Select(b => b.Driver).ToList());
        }
        #endregion

        #region Responses from backend

        #region  

        public void OnBreakStartedForDriver(
			bool breakStartedSuccessfully,
			Driver driver,
			bool atHomeBase)
        {
	        // The home-base flag is taken from the reply even when the reply is a failure.
	        CurrentBreakIsAtHomeBase = atHomeBase;
	        // Success confirms the chosen activity; failure puts the chosen activity back to the
	        // confirmed one. RegisterDriverBreakStarted then gets null, or the
	        // NoInternetConnection exception on failure.
	        if (breakStartedSuccessfully)
		        driver.PrevActivity = Driver.DriverActivity.InBreak;
	        else
		        driver.CurrentActivity = driver.PrevActivity;
	        RegisterDriverBreakStarted(driver, DateTime.Now, breakStartedSuccessfully ? null : new Exception(NoInternetConnection));
        }

        public void OnBreakEndedForDriver(
			bool breakEndedSuccessfully,
			Driver driver,
			bool atHomeBase)
        {
	        if (breakEndedSuccessfully)
		        driver.PrevActivity = Driver.DriverActivity.Working;
	        else
		        driver.CurrentActivity = driver.PrevActivity;
	        RegisterDriverBreakEnded(driver, DateTime.Now, breakEndedSuccessfully ? null : new Exception(NoInternetConnection));
        }

        /// <summary>
        /// A team break registers a break for each driver, from the team break's start.
        /// </summary>
        public void OnBreakStartedForTeam(bool breakStartedSuccessfully, bool atHomeBase)
        {
	        CurrentBreakIsAtHomeBase = atHomeBase;
	        // The TeamBreak is built either way so the result event can carry it; on failure it
	        // holds the error and does not become CurrentTeamBreak.
	        var teamBreak = new TeamBreak(CurrentBreakStartTime ?? DateTime.Now, atHomeBase);
	        if (breakStartedSuccessfully)
	        {
		        CurrentTeamBreak = teamBreak;
		        foreach (var driver in ValidDrivers)
		        {
			        driver.PrevActivity = Driver.DriverActivity.InBreak;
			        RegisterDriverBreakStarted(driver, teamBreak.Start, null);
		        }
	        }
	        else
	        {
		        teamBreak.Error = new Exception(NoInternetConnection);
		        RevertTeamBreak(true);
	        }
	        TeamBreakStarted?.Invoke(this, new TeamBreakResultEventArgs(breakStartedSuccessfully, atHomeBase) { TeamBreak = teamBreak });
        }

        public void OnBreakEndedForTeam(bool breakEndedSuccessfully, bool atHomeBase)
        {
	        // Without CurrentTeamBreak a new TeamBreak is built from the requested start time, so
	        // the event always carries one.
	        var teamBreak = CurrentTeamBreak ?? new TeamBreak(CurrentBreakStartTime ?? DateTime.Now, atHomeBase);
	        if (breakEndedSuccessfully)
	        {
		        var end = DateTime.Now;
		        // On success every driver in DriverBreaksCurrent is ended at one shared time, and
		        // the team break and its start time are cleared.
		        CurrentTeamBreak = null;
		        CurrentBreakStartTime = null;
		        foreach (var driverBreak in DriverBreaksCurrent)
		        {
			        driverBreak.Driver.PrevActivity = Driver.DriverActivity.Working;
			        RegisterDriverBreakEnded(driverBreak.Driver, end, null);
		        }
	        }
	        else
	        {
		        teamBreak.Error = new Exception(NoInternetConnection);
		        RevertTeamBreak(false);
	        }
	        TeamBreakEnded?.Invoke(this, new TeamBreakResultEventArgs(breakEndedSuccessfully, atHomeBase) { TeamBreak = teamBreak });
        }
        #endregion

        #endregion
        #endregion

        #region Revert Team Break

        /// <summary>
        /// The drivers go back to their registered activity; isBreak: a team break being started is
        /// dropped too.
        /// </summary>
        public void RevertTeamBreak(bool isBreak)
        {
			// Gives every valid driver back its confirmed activity. With isBreak true the
			// requested start time is cleared as well, while a failed end keeps it.
			foreach (var driver in ValidDrivers)
				driver.CurrentActivity = driver.PrevActivity;
			if (isBreak)
				CurrentBreakStartTime = null;
        }

        #endregion

        #region Driver Break

        #region Send to backend

        /// <summary>
        /// The chosen activity is set before the request, while PrevActivity changes only in the
        /// reply handler, so a failed reply can bring it back.
        /// </summary>
        private void StartBreakForDriver(Driver driver, bool atHomeBase, bool updateStartTime)
        {
			CurrentBreakIsAtHomeBase = atHomeBase;
			driver.CurrentActivity = Driver.DriverActivity.InBreak;
			DriverBreakStarting?.Invoke(this, new DriverBreakEventArgs(driver, atHomeBase, updateStartTime));
		}

        private void EndBreakForDriver(Driver driver, bool atHomeBase, bool updateStartTime)
        {
			driver.CurrentActivity = Driver.DriverActivity.Working;
			DriverBreakEnding?.Invoke(this, new DriverBreakEventArgs(driver, atHomeBase, updateStartTime));
		}

		#endregion

		#endregion

		#region Team Break

		private void StartBreakForTeam(bool atHomeBase, bool updateStartTime)
        {
			CurrentBreakIsAtHomeBase = atHomeBase;
			// Example: with a start time already stored and updateStartTime false, that time is
			// kept; when updateStartTime is true, or no time is stored yet, the time becomes now.
			if (updateStartTime || CurrentBreakStartTime == null)
				CurrentBreakStartTime = DateTime.Now;
			TeamBreakStarting?.Invoke(this, new TeamBreakEventArgs(atHomeBase, updateStartTime, CurrentBreakStartTime.Value));
        }

		private void EndBreakForTeam(
			bool atHomeBase,
			bool updateInitTime,
			DateTime startTime)
        {
			TeamBreakEnding?.Invoke(this, new TeamBreakEventArgs(atHomeBase, updateInitTime, startTime));
        }

		#endregion

		#endregion

		/// <summary>
		/// The first driver with that sequence number, valid or not, or null if there is none.
		/// </summary>
		Driver BySequence(int sequenceNumber)
		{
			return _drivers.FirstOrDefault(d => d.DriverSequenceNumber == sequenceNumber);
		}

		/// <summary>
		/// A backend action runs from here until OnBackEndActionStopped.
		/// </summary>
		void OnBackEndActionStarted(string title)
		{
			_inProgress = true;
			BackEndActionStarted?.Invoke(this, new BackEndActionStartedEventArgs(title));
		}

		void OnBackEndActionStopped()
		{
			_inProgress = false;
			BackEndActionStopped?.Invoke(this, EventArgs.Empty);
		}
		#endregion
	}
}
 #endregion
