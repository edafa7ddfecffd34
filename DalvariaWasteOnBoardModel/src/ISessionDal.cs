/*
 * Declares the session's backend data access: logging in and off, starting runs and routes,
 * sending job, tip, fuel, bin, defect and activity records, driver shifts and breaks, container
 * registration and exchanges, evacuation reports, and diagnostics. It is disposable and exposes
 * IsDisposed, and the Session property ties it to the session it serves. Some calls report failure
 * through an out Exception, others through a bool result. Three events report status, remote job
 * updates and ended syncs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dalvaria.WasteOnBoard.Model
{
	public interface ISessionDal : IDisposable
	{
		void Disconnect();
		LoginResult LogIn(DeviceLoginInfo user);
		void StartCommunication();
		/// <summary>
		/// Overloads: with or without an odometer reading to start the run from.
		/// </summary>
		void StartRun();
		void StartRun(int odoMeter);
		Session Session { get; set; }
		/// <summary>
		/// Blocking log off with auto and wait flags; LogOffAsync gives a LogOffResult through a
		/// task instead.
		/// </summary>
		LogOffResult LogOff(bool isAutoLogoff, bool waitUntilReady);
		Task<LogOffResult> LogOffAsync();
		void LoadSession();
		void SaveSession();
		void LoadUpgradeInfo(UpgradeInfo info);
		/// <summary>
		/// Failures of this call, CreateNewJob and ResponseJobOperation come back in error, not as
		/// a return value.
		/// </summary>
		void UpdateExistingJob(Job job, out Exception error);
		void ReassignJobToTruck(Job job, Fleet.Truck toTruck, bool cancelOnFailure);
		void CreateNewJob(Job job, out Exception error);
		void ReportSignature(Job job);
		void ResponseJobOperation(JobOperation op, out Exception error);
		void QueryJobOperations();
		void StartDataSync(string msg);
		/// <summary>
		/// Switch for automatic data sync; StartDataSync starts one on demand with a message.
		/// </summary>
		bool AutoDataSyncEnabled { get; set; }
		void UpdateLocation(Location.LocationData newLocation);
		void AddTipRecord(TipRecord rec);
		void DeleteTipRecord(TipRecord rec);
		void AddFuelStopRecord(FuelStopRecord rec);
		void DeleteFuelStopRecord(FuelStopRecord rec);
		void AddBinTrackingRecord(BinTracking.BinItem bin, BinTracking.BinMovement record);
		void SendDriverMessageToDispatcher(DriverMessage msg);
		void AddVehicleDefect(VehicleDefectItem defect);
		string ShiftCode { get; set; }
		void ShiftPersonOff(string driverNumber, int driverSequence);
		void ShiftPersonOn(string driverNumber, int driverSequence);
		void DriverChange(int driverSequence);
		/// <summary>
		/// Break calls take whether the break is at home base; StartBreakTeam covers the whole
		/// team.
		/// </summary>
		void StartBreakDriver(bool atHomeBase, DriversTeam.Driver driver, bool updateInitTime);
		void EndBreakDriver(bool atHomeBase, DriversTeam.Driver driver, bool updateInitTime);
		void StartBreakCoDriver(bool atHomeBase, DriversTeam.Driver driver, bool updateStartTimeDriver);
		void EndBreakCoDriver(bool atHomeBase, DriversTeam.Driver driver, bool updateStartTimeDriver);
		void StartBreakTeam(bool atHomeBase, bool updateStartTime);
		bool IsDisposed { get; }
		/// <summary>
		/// Number of queued messages not yet sent.
		/// </summary>
		int UnsentMessageCount { get; }
		void UpdateSequences(List<Job> sequenceUpdatedJobs);
		void ReportActivity(Activity.BaseActivity ba);
		void SessionRestored();
		void StartRoute(Route route);
		void EndRoute(Route route);
		void CancelRoute(Route route);
		void RequestPreDrivenRoute(Route route);
		/// <summary>
		/// Turn activity enum values into int codes for reporting.
		/// </summary>
		int ConvertActivityItemRefueledItemRefueled(Activity.RefuellingActivity.ActivityItemRefueled refueled);
		int ConvertActivityReasonTypeIntoReasonType(Activity.DefaultActivity.ActivityReasonType type);
		void ReportError(string deviceId);
		void ReportAppFeedback(string deviceId, string comment, Feedback.FeedbackRating rating);
		/// <summary>
		/// Sends the error report and the log of startTime to endTime together.
		/// </summary>
		void ReportErrorAndLogs(string deviceId, DateTime startTime, DateTime endTime);
		Task<List<Login.StickyNote>> ReceiveStickyNotes(string deviceId);
		void DownloadDocument(int fileId, Action callback);
		bool RegisterContainerPlacement(Dorbeno.JobAddress address);
		/// <summary>
		/// afterReject marks a first registration or a repeat after the back office refused it; the
		/// bool is the outcome.
		/// </summary>
		bool RegisterContainer(Job job, string containerNumber, ContainerRegistration.ContainerPickupType containerPickupType, ContainerRegistration.AfterReject afterReject);
		bool ForceToRegisterContainer(Job job, string containerNumber, ContainerRegistration.ContainerPickupType containerPickupType);
		/// <summary>
		/// Exchange calls: check or force an exchange, and record its start and end times.
		/// </summary>
		bool ValidContainerExchange(ContainerRegistration.ContainerExchange exchange);
		bool ForceContainerExchange(ContainerRegistration.ContainerExchange exchange);
		void RegisterStartTimeOfExchange(ContainerRegistration.ContainerExchange exchange);
		void RegisterEndTimeOfExchange(ContainerRegistration.ContainerExchange exchange);
		OnlineState IsOnline();
		bool StartTripRegistration();
		void EndTripRegistration();
		/// <summary>
		/// order and orderline are optional and default to 0.
		/// </summary>
		void ActivatedEBA(bool activated, string documentId, int routeId, string wasteFlowNumber, int order = 0, int orderline = 0);
		/// <summary>
		/// Evacuation start and end, reported per job or per route, matching ContainerExchange's
		/// two constructors.
		/// </summary>
		void FirstEvacuation(Job job);
		void LastEvacuation(Job job);
		void FirstEvacuation(Route route);
		void LastEvacuation(Route route);
		void RegisterFailedHouseHoldWaste(Job job, string reason);
		void RegisterGully(Gully.Gully gully);
		/// <summary>
		/// Progress and status texts of the backend traffic.
		/// </summary>
		event EventHandler<StatusReportArgs> StatusReport;
		/// <summary>
		/// Job changes the back office sent (added, changed or removed jobs), for the session to
		/// offer to the driver.
		/// </summary>
		event EventHandler<JobRemoteUpdateRequestedEventArgs> JobRemoteUpdateRequested;
		/// <summary>
		/// A flush the back office took ended (the session is stored then).
		/// </summary>
		event EventHandler<DataSyncEndedEventArgs> DataSyncEnded;
		/// <summary>
		/// The key of the session the traffic belongs to.
		/// </summary>
		string SessionKey { get; set; }
		/// <summary>
		/// When the mileage was last calibrated against the backend; null before the first time.
		/// </summary>
		DateTime? MileageCalibratedTime { get; set; }
		/// <summary>
		/// When the log off happened; nullable like MileageCalibratedTime.
		/// </summary>
		DateTime? LogoffTime { get; set; }
	}
}
