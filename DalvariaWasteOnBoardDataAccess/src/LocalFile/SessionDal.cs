/*
 * Keeps the session's state in one binary file under LocalDataPath and answers the session
 * interfaces without a back office. SaveSession and LogOff serialize this whole object with
 * BinaryFormatter to LocalDataPath/Session.data. LoadSession reads that file into a second
 * instance and copies six values onto this one. Event handlers and the model Session are
 * NonSerialized, so they are never written to the file. IsOnline reports Offline, so every
 * registration call that checks it returns false. The other back-office calls refuse with
 * InvalidOperationException or a failed result. LocalDataPath must be set before any file call.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request;
using System.Collections;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using Job = Dalvaria.WasteOnBoard.Model.Job;
using Route = Dalvaria.WasteOnBoard.Model.Route;
using Session = Dalvaria.WasteOnBoard.Model.Session;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.LocalFile
{
    /// <summary>
    /// Every instance field not marked NonSerialized goes into Session.data, including the hidden
    /// fields behind auto-properties such as SessionKey and ShiftCode.
    /// </summary>
    [Serializable]
    public class SessionDal : ISessionDal, IConnectionStatusSessionDal, IDisposable
    {
        #region Fields

        /// <summary>
        /// Folder of Session.data. It is serialized as well, but LoadSession does not copy it back,
        /// so this instance keeps the path it was given.
        /// </summary>
        private string m_localDataPath;

        /// <summary>
        /// NonSerialized, so BinaryFormatter does not try to write the subscribers. Handlers are
        /// therefore absent after a reload and must be added again.
        /// </summary>
        [NonSerialized]
        private EventHandler<StatusReportArgs> m_statusReport;
        [NonSerialized]
        private EventHandler<JobRemoteUpdateRequestedEventArgs> m_jobRemoteUpdateRequested;

        [NonSerialized]
        private EventHandler<DataSyncStartedEventArgs> m_dataSyncStarted;

        #endregion

        #region Constructors

        public SessionDal()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed file name, combined with LocalDataPath by both the save and the load.
        /// </summary>
        public string DataFilename
        {
            get { return "Session.data"; }
        }

        public string LocalDataPath
        {
            set { m_localDataPath = value; }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Reports instead of throwing: any exception, including one from a null LocalDataPath in
        /// Path.Combine, is handed back in error. SaveSession rethrows it, and LogOff puts it in
        /// its result.
        /// </summary>
        private void SaveToFile(out Exception error)
        {
            error = null;
            try
            {
                // File.Create truncates an existing Session.data, so each save replaces the
                // previous one.
                using (var stream = System.IO.File.Create(System.IO.Path.Combine(m_localDataPath, DataFilename)))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, this);
            }
            catch (Exception ex)
            {
                error = ex;
            }
        }

        #endregion

        #region Implementation of ISessionDal

        /// <summary>
        /// Explicit add/remove over the NonSerialized field; Delegate.Combine and Remove build a
        /// new invocation list on each change.
        /// </summary>
        public event EventHandler<StatusReportArgs> StatusReport
        {
            add { m_statusReport = (EventHandler<StatusReportArgs>)Delegate.Combine(m_statusReport, value); }
            remove { m_statusReport = (EventHandler<StatusReportArgs>)Delegate.Remove(m_statusReport, value); }
        }

        public event EventHandler<JobRemoteUpdateRequestedEventArgs> JobRemoteUpdateRequested
        {
            add
            {
                m_jobRemoteUpdateRequested =
                    (EventHandler<JobRemoteUpdateRequestedEventArgs>)Delegate.Combine(m_jobRemoteUpdateRequested, value);
            }
            remove
            {
                m_jobRemoteUpdateRequested =
                    (EventHandler<JobRemoteUpdateRequestedEventArgs>)Delegate.Remove(m_jobRemoteUpdateRequested, value);
            }
        }

        public void StartCommunication()
        {
        }

        public void StartRun(int odoMeter)
        {
        }

        public void StartRun()
        {
        }

        /// <summary>
        /// Throws when Session.data is missing or can't be read, since no exception is caught here.
        /// Only the six values below are taken from the stored copy; events, Session and
        /// LocalDataPath of this instance stay as they were.
        /// </summary>
        public void LoadSession()
        {
            SessionDal stored;
            using (var stream = System.IO.File.OpenRead(System.IO.Path.Combine(m_localDataPath, DataFilename)))
                stored = (SessionDal)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
            SessionKey = stored.SessionKey;
            LogoffTime = stored.LogoffTime;
            MileageCalibratedTime = stored.MileageCalibratedTime;
            ShiftCode = stored.ShiftCode;
            AutoDataSyncEnabled = stored.AutoDataSyncEnabled;
            // UnsentMessageCount has a private setter, so in this class only this load can change
            // it.
            UnsentMessageCount = stored.UnsentMessageCount;
        }

        /// <summary>
        /// Turns SaveToFile's reported error into an exception for the caller.
        /// </summary>
        public void SaveSession()
        {
            Exception error;
            SaveToFile(out error);
            if (error != null)
                throw error;
        }

        public void LoadUpgradeInfo(UpgradeInfo info)
        {
        }

        public void UpdateExistingJob(Job job, out Exception error)
        {
            error = null;
        }

        public void ReassignJobToTruck(Job job, Truck toTruck, bool cancelOnFailure)
        {
        }

        public void CreateNewJob(Job job, out Exception error)
        {
            error = null;
        }

        public void ResponseJobOperation(Model.JobOperation op, out Exception error)
        {
            error = null;
        }

        public void QueryJobOperations()
        {
        }

        /// <summary>
        /// field: NonSerialized keeps the model session out of Session.data. SessionManager writes
        /// the session to a file of its own and sets this link again after loading both.
        /// </summary>
        [XmlIgnore]
        [field: NonSerialized]
        public Session Session { set; get; }

        public void UpdateLocation(LocationData newLocation)
        {
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Only Dispose sets it; the flag is never cleared.
        /// </summary>
        public bool IsDisposed { private set; get; }

        /// <summary>
        /// Holds no resources, so disposing only marks the object; calling it twice is harmless.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }

        #endregion

        #region Implementation of IAutoSyncSessionDal

        /// <summary>
        /// Written to Session.data and restored by LoadSession.
        /// </summary>
        public bool AutoDataSyncEnabled { set; get; }

        public void StartDataSync(string msg)
        {
        }

        public event EventHandler<DataSyncStartedEventArgs> DataSyncStarted
        {
            add { m_dataSyncStarted = (EventHandler<DataSyncStartedEventArgs>)Delegate.Combine(m_dataSyncStarted, value); }
            remove { m_dataSyncStarted = (EventHandler<DataSyncStartedEventArgs>)Delegate.Remove(m_dataSyncStarted, value); }
        }

        /// <summary>
        /// Field-like event whose field is NonSerialized. SessionManager subscribes to it and saves
        /// the session when it is raised.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DataSyncEndedEventArgs> DataSyncEnded;

        #endregion

        #region Implementation of IBinTrackingSessionDal

        public void AddTipRecord(TipRecord rec)
        {
        }

        public void DeleteTipRecord(TipRecord rec)
        {
        }

        public void AddFuelStopRecord(FuelStopRecord rec)
        {
        }

        public void DeleteFuelStopRecord(FuelStopRecord rec)
        {
        }

        public void AddBinTrackingRecord(BinItem bin, BinMovement record)
        {
        }

        #endregion

        #region Add TripRegistry

        /// <summary>
        /// Written to Session.data and restored by LoadSession.
        /// </summary>
        public string ShiftCode { set; get; }

        #endregion

        #region Implementation of IMessageSessionDal

        public void ReportJobOperationError(Job job, string errorCode)
        {
        }

        #endregion

        #region SendDriverMessageToDispatcher

        public void SendDriverMessageToDispatcher(DriverMessage msg)
        {
        }

        #endregion

        #region IndividualReportSessionDal

        public void AddVehicleDefect(VehicleDefectItem defect)
        {
        }

        #endregion

        #region DriverTimesheetSessionDal

        public void ShiftPersonOff(string driverNumber, int driverSequence)
        {
        }

        public void ShiftPersonOn(string driverNumber, int driverSequence)
        {
        }

        public void DriverChange(int driverSequence)
        {
        }

        public void StartBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime)
        {
        }

        public void EndBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime)
        {
        }

        public void StartBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver)
        {
        }

        public void EndBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver)
        {
        }

        public void StartBreakTeam(bool atHomeBase, bool updateStartTime)
        {
        }

        public void EndBreakTeam(bool atHomeBase, DateTime startTime)
        {
        }

        /// <summary>
        /// Read by SessionInfo.Update into the session index; only LoadSession sets it here.
        /// </summary>
        public int UnsentMessageCount { get; private set; }

        #endregion

        #region Implementation of IFleetManagerSessionDal

        public void UpdateSequences(List<Job> sequenceUpdatedJobs)
        {
        }

        #endregion

        #region Implementation of ILunchBreakSessionDal

        public void StartBreak()
        {
        }

        public void EndBreak()
        {
        }

        #endregion

        #region Implementation of IDisconnectPointSessionDal

        public void Disconnect()
        {
        }
        #endregion

        #region RegisterEBAActivated

        public void ActivatedEBA(bool activated, string documentId, int routeId, string wasteFlowNumber, int order = 0, int orderline = 0)
        {
        }
        #endregion

        #region JobEBASessionDal

        public void FirstEvacuation(Job job)
        {
        }
        public void LastEvacuation(Job job)
        {
        }

        #endregion

        #region RouteEBASessionDal

        public void FirstEvacuation(Route route)
        {
        }

        public void LastEvacuation(Route route)
        {
        }

        #endregion

        #region Implementation of IDriverAppBehaviourDal

        public void SessionRestored()
        {
        }

        public void StartRoute(Route route)
        {
        }

        public void EndRoute(Route route)
        {
        }

        public void CancelRoute(Route route)
        {
        }

        #endregion

        #region ReportActivity

        public void ReportActivity(Model.Activity.BaseActivity ba)
        {

        }

        #endregion

        #region ReportLog

        public void ReportLog(string deviceId, DateTime startTime, DateTime endTime)
        {

        }
        #endregion

        #region ReportError

        public void ReportError(string deviceId)
        {

        }

        #endregion

        #region ReportAppFeedback

        public void ReportAppFeedback(string deviceId, string comment, Model.Feedback.FeedbackRating rating)
        {
        }

        #endregion

        #region ReportErrorAndLogs

        public void ReportErrorAndLogs(string deviceId, DateTime startTime, DateTime endTime)
        {
        }

        #endregion

        #region Implementation of IDocumentDownloadDal

        public void DownloadDocument(int fileId, Action callback)
        {
        }

        #endregion

        #region Implementation of IVIRSessionDal

        public void ReportVIR(IEnumerable<BaseVir> baseVIRs, DateTime start, DateTime end, int odometer)
        {
        }

        #endregion

        #region Implementation of IConnectionStatusSessionDal

        public event EventHandler ConnectionStatusChanged
        {
            add { }
            remove { }
        }

        #endregion

        #region Implementation of FinishTripRegistratoinSessionDal

        public void EndTripRegistration()
        {
        }

        #endregion

        #region RegisterFailedHouseHoldWaste

        public void RegisterFailedHouseHoldWaste(Job job, string reason)
        {
        }

        #endregion

        #region Implementation of ISignatureSessionDal

        public void ReportSignature(Job job)
        {
        }

        #endregion

        #region Implementation of RequestPreDrivenRoute

        public void RequestPreDrivenRoute(Model.Route route)
        {
        }

        #endregion
    

        #region Rest of ISessionDal

        // This DAL keeps the session in local files only and has no back office to talk to: what
        // needs one is refused, and the reports it would carry are not registered.

        public string SessionKey { get; set; }

        /// <summary>
        /// Written to Session.data and restored by LoadSession.
        /// </summary>
        public DateTime? MileageCalibratedTime { get; set; }

        /// <summary>
        /// Set by LogOff just before the final save, so the stored file carries the log-off time.
        /// </summary>
        public DateTime? LogoffTime { get; set; }

        /// <summary>
        /// Constant: this DAL is never online, and the registration methods below depend on that.
        /// </summary>
        public OnlineState IsOnline()
        {
            return OnlineState.Offline;
        }

        /// <summary>
        /// Reports the refusal in the result instead of throwing, so callers handle it like any
        /// failed log-in.
        /// </summary>
        public LoginResult LogIn(DeviceLoginInfo user)
        {
            return new LoginResult { Success = false, Error = new InvalidOperationException("A local-file session has no back office to log in to.") };
        }

        /// <summary>
        /// Logging off ends the local session: it is written to LocalDataPath one last time.
        /// </summary>
        public LogOffResult LogOff(bool isAutoLogoff, bool waitUntilReady)
        {
            Exception error;
            // Stamped before SaveToFile, so the written file includes it.
            LogoffTime = DateTime.Now;
            SaveToFile(out error);
            // A failed write gives a result with success false and the exception inside it;
            // nothing is thrown.
            return new LogOffResult(error == null, error);
        }

        /// <summary>
        /// Runs LogOff on the thread pool with isAutoLogoff false; the outcome, failed write
        /// included, comes back through the task's result.
        /// </summary>
        public System.Threading.Tasks.Task<LogOffResult> LogOffAsync()
        {
            return System.Threading.Tasks.Task.Run(() => LogOff(false, true));
        }

        /// <summary>
        /// Returns a faulted task rather than throwing, so the exception surfaces when the caller
        /// awaits it or reads its result.
        /// </summary>
        public System.Threading.Tasks.Task<List<Model.Login.StickyNote>> ReceiveStickyNotes(string deviceId)
        {
            return System.Threading.Tasks.Task.FromException<List<Model.Login.StickyNote>>(new InvalidOperationException("A local-file session has no back office to receive sticky notes from."));
        }

        /// <summary>
        /// The enum values are the back office's codes.
        /// </summary>
        public int ConvertActivityItemRefueledItemRefueled(Model.Activity.RefuellingActivity.ActivityItemRefueled refueled)
        {
            // The member's numeric value is sent with no mapping table, so renumbering the enum
            // changes the code the back office gets: a member valued 2 goes as 2.
            return (int)refueled;
        }

        public int ConvertActivityReasonTypeIntoReasonType(Model.Activity.DefaultActivity.ActivityReasonType type)
        {
            // Same rule as above: the enum's numeric value is the code.
            return (int)type;
        }

        public bool RegisterContainerPlacement(Model.Dorbeno.JobAddress address)
        {
            // Always false here, because IsOnline returns Offline.
            return IsOnline() == OnlineState.Online;
        }

        public bool RegisterContainer(Job job, string containerNumber, Model.ContainerRegistration.ContainerPickupType containerPickupType, Model.ContainerRegistration.AfterReject afterReject)
        {
            // Always false here; no registration is attempted.
            return IsOnline() == OnlineState.Online;
        }

        public bool ForceToRegisterContainer(Job job, string containerNumber, Model.ContainerRegistration.ContainerPickupType containerPickupType)
        {
            // Always false here.
            return IsOnline() == OnlineState.Online;
        }

        public bool ValidContainerExchange(Model.ContainerRegistration.ContainerExchange exchange)
        {
            // Always false here.
            return IsOnline() == OnlineState.Online;
        }

        public bool ForceContainerExchange(Model.ContainerRegistration.ContainerExchange exchange)
        {
            // Always false here.
            return IsOnline() == OnlineState.Online;
        }

        public bool StartTripRegistration()
        {
            // Always false here, so no trip registration is started.
            return IsOnline() == OnlineState.Online;
        }

        public void RegisterStartTimeOfExchange(Model.ContainerRegistration.ContainerExchange exchange)
        {
            // Throws instead of returning false, unlike the checks above; callers must catch it.
            throw new InvalidOperationException("A local-file session has no back office to register the exchange with.");
        }

        public void RegisterEndTimeOfExchange(Model.ContainerRegistration.ContainerExchange exchange)
        {
            // Throws, like the start of an exchange.
            throw new InvalidOperationException("A local-file session has no back office to register the exchange with.");
        }

        public void RegisterGully(Model.Gully.Gully gully)
        {
            // Throws; the gully is not stored.
            throw new InvalidOperationException("A local-file session has no back office to register the gully with.");
        }

        #endregion
    }
}
