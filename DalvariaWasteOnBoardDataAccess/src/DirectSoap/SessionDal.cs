using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Feedback;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;
using MomServer = Dalvaria.WasteOnBoard.DataAccess.MomServer;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// The session's traffic with the DCS back office. Each report is the DCS message that stands for
	/// it: queued and sent when the flush manager says, or sent at once where an answer is awaited,
	/// through DorbenoServer and the transport the server type selects. What the back office sends
	/// back is turned into routes and jobs by MessageProcessing.
	/// </summary>
	[Serializable]
	public partial class SessionDal : ISessionDal, IConnectionStatusSessionDal, IDisposable
	{
		private const string LogSource = "DcsSessionDal";

		private readonly DorbenoServer m_server = new DorbenoServer();
		private readonly List<DcsMessage> m_queue = new List<DcsMessage>();
		private readonly List<DcsMessage> m_archived = new List<DcsMessage>();
		[NonSerialized]
		private object m_lock;
		[NonSerialized]
		private IFlushManager m_flushManager;
		private MomServer.IosSessionInformation m_sessionInformation;
		private bool m_autoDataSync = true;
		private bool m_disposed;

		[field: NonSerialized]
		public event EventHandler<StatusReportArgs> StatusReport;

		[field: NonSerialized]
		public event EventHandler<JobRemoteUpdateRequestedEventArgs> JobRemoteUpdateRequested;

		[field: NonSerialized]
		public event EventHandler<DataSyncEndedEventArgs> DataSyncEnded;

		/// <summary>
		/// The status each job was last reported to the back office with, by job number.
		/// </summary>
		private readonly Dictionary<string, JobStatus> m_reportedStatus = new Dictionary<string, JobStatus>();

		/// <summary>
		/// The routes and orders the back office sent, kept by MessageProcessing in the order they came.
		/// </summary>
		internal readonly List<Route> Routes = new List<Route>();
		internal readonly Dictionary<int, OrderInformation> Orders = new Dictionary<int, OrderInformation>();

		/// <summary>
		/// Job changes the back office sent after the log-on, waiting for the session to take them.
		/// </summary>
		internal readonly JobOperationCollection RemoteOperations = new JobOperationCollection();

		public SessionDal(ServerType serverType, string serverUrl, string deviceId)
		{
			m_server.ServerType = serverType;
			m_server.Url = serverUrl;
			ServerUrl = serverUrl;
			DeviceId = deviceId;
		}

		public string ServerUrl { get; private set; }

		public string DeviceId { get; set; }

		private object Lock
		{
			get { return m_lock ?? (m_lock = new object()); }
		}

		private IFlushManager FlushManager
		{
			get
			{
				if (m_flushManager == null)
				{
					// The message server's websocket carries each message as it is queued; a
					// conventional back office is polled.
					m_flushManager = m_server.ServerType == ServerType.Mom
						? (IFlushManager)new DirectMOM.WsFlushManager { AutoDataSyncEnabled = m_autoDataSync }
						: new PollFlushManager { AutoDataSyncEnabled = m_autoDataSync };
					m_flushManager.FlushRequested += (s, e) => Flush();
				}
				return m_flushManager;
			}
		}

		#region Sending

		/// <summary>
		/// Queues the message for the next flush; the flush manager hears of it.
		/// </summary>
		private void Queue(DcsMessage message)
		{
			message.SessionDal = this;
			message.MobileId = DeviceId;
			lock (Lock)
				m_queue.Add(message);
			FlushManager.MessageAdded(message);
		}

		/// <summary>
		/// Sends what is queued (or nothing, which asks the back office for what it has) and takes in
		/// the answer. False when the back office could not be reached; the messages stay queued.
		/// </summary>
		public bool Flush()
		{
			if (SessionKey == null || m_disposed)
				return false;
			// One flush at a time: a flush the timer or a queued message asks for meanwhile waits, so
			// no message goes out twice. The answer is taken in after.
			List<DcsMessage> answer;
			try
			{
				lock (FlushLock)
					answer = SendQueued();
			}
			catch (Transport.SessionExpiredException)
			{
				if (Session != null)
					Session.SetStatus(SessionStatus.Expired);
				return false;
			}
			if (answer == null)
				return false;
			MessageProcessing.Process(this, answer, RemoteOperations);
			HandOnRemoteOperations();
			DataSyncEnded?.Invoke(this, new DataSyncEndedEventArgs(null, null));
			return true;
		}

		[NonSerialized]
		private object m_flushLock;

		private object FlushLock
		{
			get { return m_flushLock ?? (m_flushLock = new object()); }
		}

		/// <summary>
		/// What the back office answered the queued messages with; null when it could not be reached.
		/// </summary>
		private List<DcsMessage> SendQueued()
		{
			List<DcsMessage> batch;
			lock (Lock)
				batch = m_queue.ToList();
			batch.ForEach(m => m.OnBeforeSend());
			List<DcsMessage> answer;
			try
			{
				answer = m_server.SendAndWait(batch, new int[0]);
			}
			catch (Transport.SessionExpiredException)
			{
				// The back office ended the session key: nothing more goes out with it (what is queued
				// stays for the next log-on).
				Disconnect();
				throw;
			}
			catch (Exception ex)
			{
				batch.ForEach(m => m.OnSendFailed(ex));
				Logger.Error(LogSource, ex);
				OnStatusReport(ex.Message);
				return null;
			}
			lock (Lock)
			{
				foreach (var message in batch)
				{
					message.OnSendSucceed();
					m_queue.Remove(message);
					m_archived.Add(message);
				}
			}
			return answer;
		}

		/// <summary>
		/// The job changes the back office sent go to the session, once.
		/// </summary>
		private void HandOnRemoteOperations()
		{
			JobOperationCollection operations;
			lock (Lock)
			{
				if (RemoteOperations.Count == 0)
					return;
				operations = new JobOperationCollection();
				operations.AddRange(RemoteOperations);
				RemoteOperations.Clear();
			}
			JobRemoteUpdateRequested?.Invoke(this, new JobRemoteUpdateRequestedEventArgs(operations));
		}

		/// <summary>
		/// Flushes until nothing is queued or the back office cannot be reached; whether all went out.
		/// </summary>
		private bool FlushAndWait()
		{
			while (Flush() && UnsentMessageCount > 0)
			{
			}
			return UnsentMessageCount == 0;
		}

		/// <summary>
		/// Sends the messages at once; true when the back office took them.
		/// </summary>
		private bool SendNow(params DcsMessage[] messages)
		{
			foreach (var message in messages)
			{
				message.SessionDal = this;
				message.MobileId = DeviceId;
			}
			try
			{
				MessageProcessing.Process(this, m_server.SendAndWait(messages, new int[0]), RemoteOperations);
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
				return false;
			}
			lock (Lock)
				m_archived.AddRange(messages);
			HandOnRemoteOperations();
			return true;
		}

		private void OnStatusReport(string status)
		{
			StatusReport?.Invoke(this, new StatusReportArgs(status));
		}

		/// <summary>
		/// The order and order line a job stands for, as the back office numbered them.
		/// </summary>
		private static OrderLineMessage OrderLineOf(Job job)
		{
			var extra = job.Extra as JobExtra;
			return extra == null ? null : extra.OrderDetail;
		}

		#endregion

		#region Log-on and log-off

		public Session Session { get; set; }

		public string SessionKey
		{
			get { return m_server.SessionKey; }
			set { m_server.SessionKey = value; }
		}

		public string ShiftCode { get; set; }

		/// <summary>
		/// Authenticates the device with the driver and truck given (none before the log-on); the
		/// answer holds the session key and the upgrade the back office offers.
		/// </summary>
		public MomServer.IosSessionInformation AuthenticateDevice(DeviceLoginInfo user)
		{
			var device = new MomServer.IosDeviceInformation
			{
				DeviceId = DeviceId,
				DriverId = user == null ? null : user.DriverId,
				TruckNumber = user == null ? null : user.TruckNo,
				ApplicationVersion = Device.AppVersion,
				ApplicationIdentifier = Device.ApplicationIdentifier,
				SystemId = ConfigManager.Instance.Configs.SystemId,
				OsVersion = Device.OsVersion,
				DeviceModel = Device.DeviceModel,
				RunDate = user != null && user.EventDate.HasValue ? user.EventDate.Value : DateTime.Today,
				RunDateSpecified = true
			};
			return m_sessionInformation = m_server.Authenticate(device);
		}

		/// <summary>
		/// Authenticates the device, then asks for the shift (RequestStartShift) and waits for its
		/// acceptance or rejection; the routes, orders and order lines that come with the acceptance
		/// are the result's routes and their jobs.
		/// </summary>
		public LoginResult LogIn(DeviceLoginInfo user)
		{
			var result = new LoginResult { Routes = new List<Route>() };
			try
			{
				var session = AuthenticateDevice(user);
				result.UploadPreviousSessionRequired = session.UploadPreviousSessionRequired;
				if (session.RejectReasonSpecified && session.RejectReason != MomServer.IosSessionRejectReason.Success)
				{
					result.UpgradeRequired = session.RejectReason == MomServer.IosSessionRejectReason.UpgradeRequired;
					Session.DeviceBlocked = session.RejectReason == MomServer.IosSessionRejectReason.DeviceInactive;
					result.Error = new Exception(session.RejectReason.ToString());
					return result;
				}
				if (session.UpgradeRequiredSpecified && session.UpgradeRequired)
				{
					result.UpgradeRequired = true;
					result.Upgrade = new UpgradeInfo(ServerUrl);
					LoadUpgradeInfo(result.Upgrade);
					result.Error = new Exception(MomServer.IosSessionRejectReason.UpgradeRequired.ToString());
					return result;
				}
				result.SessionKey = SessionKey = session.SessionKey;
				int odometer;
				var request = new RequestStartShiftMessage
				{
					StartTime = DateTime.Now,
					Driver1Number = user.DriverId,
					OdoInput = int.TryParse(user.Odometer, out odometer) ? odometer : (int?)null,
					MobileId = DeviceId,
					SessionDal = this
				};
				var answer = m_server.SendAndWait(new DcsMessage[] { request }, new[] { DcsNumber<RejectStartShiftMessage>(), DcsNumber<AcceptStartShiftMessage>() });
				lock (Lock)
					m_archived.Add(request);
				var reject = answer.OfType<RejectStartShiftMessage>().FirstOrDefault();
				var accept = answer.OfType<AcceptStartShiftMessage>().FirstOrDefault();
				if (reject != null)
					LoginMessageProcessing.RejectStartShift(result, reject);
				else if (accept != null)
					LoginMessageProcessing.AcceptStartShiftMessage(result, accept);
				else
					result.Error = new TimeoutException("The back office did not answer the shift request.");
				MessageProcessing.Process(this, answer, null);
				result.Routes.AddRange(Routes.Where(r => r.SessionKey == SessionKey));
			}
			catch (Exception ex)
			{
				result.Error = ex;
			}
			return result;
		}

		private static int DcsNumber<T>() where T : DcsMessage
		{
			return ((DcsMessageAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(DcsMessageAttribute))).MessageId;
		}

		/// <summary>
		/// Sending starts: the flush manager flushes on its own timer from now on.
		/// </summary>
		public void StartCommunication()
		{
			m_server.StartCommunication(SessionKey);
			FlushManager.FlushMode = FlushMode.Automatic;
		}

		public void Disconnect()
		{
			FlushManager.FlushMode = FlushMode.Manual;
			m_server.Disconnect();
		}

		/// <summary>
		/// Ends the shift (EndShift, with the run's start and the end odometer); waitUntilReady
		/// flushes until everything went out.
		/// </summary>
		public LogOffResult LogOff(bool isAutoLogoff, bool waitUntilReady)
		{
			LogoffTime = DateTime.Now;
			// A session that never logged on has no shift to end.
			if (SessionKey == null)
				return new LogOffResult(true, null);
			Queue(new EndShiftMessage
			{
				StartTime = Session == null ? null : Session.RunStartTime ?? Session.LoginDate,
				EndTime = LogoffTime,
				OdoInput = Session == null || Session.EndOdometer == 0 ? (int?)null : Session.EndOdometer,
				StartOdoInput = Session == null || Session.StartOdometer == 0 ? (int?)null : Session.StartOdometer,
				Remarks = isAutoLogoff ? "Automatic log off" : null
			});
			if (!waitUntilReady)
				return new LogOffResult(Flush(), null);
			var done = FlushAndWait();
			if (done)
				FlushManager.FlushMode = FlushMode.Manual;
			return new LogOffResult(done, done ? null : new Exception(UnsentMessageCount + " messages could not be sent."));
		}

		public Task<LogOffResult> LogOffAsync()
		{
			return Task.Run(() => LogOff(false, true));
		}

		/// <summary>
		/// The routes and jobs come with the log-on (LoginResult); what the back office sent since is
		/// taken in by a flush.
		/// </summary>
		public void LoadSession()
		{
			Flush();
			LoadCodeLists();
		}

		/// <summary>
		/// The session manager stores the session with this layer; what waits is sent first.
		/// </summary>
		public void SaveSession()
		{
			Flush();
		}

		/// <summary>
		/// After a restore the lock and the flush manager are made again and the queue is linked back.
		/// </summary>
		public void SessionRestored()
		{
			m_lock = new object();
			foreach (var message in m_queue)
				message.SessionDal = this;
			if (SessionKey != null)
				StartCommunication();
		}

		/// <summary>
		/// The upgrade the back office named when the device authenticated.
		/// </summary>
		public void LoadUpgradeInfo(UpgradeInfo info)
		{
			var upgrade = m_sessionInformation == null ? null : m_sessionInformation.Upgrade;
			if (upgrade == null)
				return;
			info.Version = upgrade.Version;
			info.Script = upgrade.Script;
			info.AppBundle = Device.ApplicationIdentifier;
			info.SetServerUrl(ServerUrl);
			info.GetDownloadLocation();
		}

		public bool AutoDataSyncEnabled
		{
			get { return m_autoDataSync; }
			set
			{
				m_autoDataSync = value;
				FlushManager.AutoDataSyncEnabled = value;
			}
		}

		public void StartDataSync(string msg)
		{
			OnStatusReport(msg);
			FlushManager.Flush(0);
		}

		public void QueryJobOperations()
		{
			FlushManager.Flush(0);
		}

		public bool IsDisposed
		{
			get { return m_disposed; }
		}

		public int UnsentMessageCount
		{
			get
			{
				lock (Lock)
					return m_queue.Count;
			}
		}

		public OnlineState IsOnline()
		{
			return m_server.OnlineState;
		}

		/// <summary>
		/// The back office connection's reports (kept with the connection, not with a stored session).
		/// </summary>
		public event EventHandler ConnectionStatusChanged
		{
			add { m_server.ConnectionStatusChanged += value; }
			remove { m_server.ConnectionStatusChanged -= value; }
		}

		public DateTime? MileageCalibratedTime { get; set; }

		public DateTime? LogoffTime { get; set; }

		public void Dispose()
		{
			m_disposed = true;
			if (m_flushManager is IDisposable)
				((IDisposable)m_flushManager).Dispose();
		}

		#endregion

		#region Run and routes

		/// <summary>
		/// The run starts with the shift's first action (StartFirstAction), with its odometer.
		/// </summary>
		public void StartRun()
		{
			Queue(new StartFirstActionMessage { StartTime = DateTime.Now });
		}

		public void StartRun(int odoMeter)
		{
			Queue(new StartFirstActionMessage { StartTime = DateTime.Now, OdoMeter = odoMeter });
		}

		public void StartRoute(Route route)
		{
			Queue(new StartRouteMessage { RouteUniqueIdReference = route.RouteUniqueId, StartTime = route.StartTime ?? DateTime.Now, OdoMeter = route.OdoMeter });
			// The code lists (the bin types among them) are those of the orders of the run started.
			LoadCodeLists();
		}

		public void EndRoute(Route route)
		{
			Queue(new EndRouteMessage { RouteUniqueIdReference = route.RouteUniqueId, EndTime = route.EndTime ?? DateTime.Now, OdoMeter = route.EndOdoMeter });
		}

		/// <summary>
		/// A cancelled route ends with the reason it was not driven.
		/// </summary>
		public void CancelRoute(Route route)
		{
			Queue(new EndRouteMessage { RouteUniqueIdReference = route.RouteUniqueId, EndTime = DateTime.Now, ReasonNot = route.CurrentState.ToString() });
		}

		/// <summary>
		/// The first evacuation is the route's (or the job's order's) first action; the last one tells
		/// that its orders are done.
		/// </summary>
		public void FirstEvacuation(Route route)
		{
			Queue(new StartFirstActionMessage { RouteUniqueIdReference = route.RouteUniqueId, StartTime = route.StartTimeEvacuation ?? DateTime.Now });
		}

		public void LastEvacuation(Route route)
		{
			Queue(new RequestOrdersDoneMessage { RouteUniqueIdReference = route.RouteUniqueId });
		}

		public void FirstEvacuation(Job job)
		{
			var line = OrderLineOf(job);
			Queue(new StartFirstActionMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference, StartTime = DateTime.Now });
		}

		public void LastEvacuation(Job job)
		{
			var line = OrderLineOf(job);
			Queue(new RequestOrdersDoneMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference });
		}

		/// <summary>
		/// The route's legs from job to job come from the route service; the session tells the map
		/// when they are in.
		/// </summary>
		public void RequestPreDrivenRoute(Route route)
		{
			var jobs = Session.Jobs.Where(j => j.RouteId == route.RouteUniqueId).OrderBy(j => j.Sequence).ToList();
			System.Threading.Tasks.Task.Run(() =>
			{
				new GoogleService.Route.GoogleRouteService().RetrieveWayPoints(route, jobs);
				if (route.WayPoints != null)
					Session.UpdateRouteTrail();
			});
		}

		#endregion

		#region Containers

		/// <summary>
		/// A container picked up is put on the truck (ContainerOn), one delivered comes off it; true
		/// when the back office took the registration (its ForceContainerExchange answer names no
		/// reject reason).
		/// </summary>
		public bool RegisterContainer(Job job, string containerNumber, ContainerPickupType containerPickupType, AfterReject afterReject)
		{
			var line = OrderLineOf(job);
			var answer = Ask(new DcsMessage[] { new ContainerExchangeMessage
			{
				RouteUniqueIdReference = job.RouteId,
				OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdRef = line == null ? null : line.OrderLineUniqueIdReference,
				ContainerOn = containerPickupType == ContainerPickupType.Pickup ? containerNumber : null,
				ContainerOff = containerPickupType == ContainerPickupType.Pickup ? null : containerNumber,
				RejectReason = (int)afterReject,
				Time = DateTime.Now
			} }, DcsNumber<ForceContainerExchangeMessage>());
			return answer != null && !answer.OfType<ForceContainerExchangeMessage>().Any(m => m.RejectReason != null);
		}

		public bool ForceToRegisterContainer(Job job, string containerNumber, ContainerPickupType containerPickupType)
		{
			var line = OrderLineOf(job);
			return SendNow(new ForceContainerExchangeMessage
			{
				RouteUniqueIdReference = job.RouteId,
				OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdRef = line == null ? null : line.OrderLineUniqueIdReference,
				ContainerOn = containerPickupType == ContainerPickupType.Pickup ? containerNumber : null,
				ContainerOff = containerPickupType == ContainerPickupType.Pickup ? null : containerNumber,
				Time = DateTime.Now
			});
		}

		/// <summary>
		/// No DCS message is written for a container's placement or the trip registration: nothing is
		/// registered.
		/// </summary>
		public bool RegisterContainerPlacement(Model.Dorbeno.JobAddress address)
		{
			Logger.Info(LogSource, "No DCS message registers a container's placement: not registered.");
			return false;
		}

		public bool StartTripRegistration()
		{
			Logger.Info(LogSource, "No DCS message registers a trip: not registered.");
			return false;
		}

		public void EndTripRegistration()
		{
		}

		#endregion

		#region Jobs

		/// <summary>
		/// What was added on the job (ReportJobItems), then the job's new status as its DCS messages:
		/// started, its order line starts (its order with
		/// its first line); paused, the line ends on hold; completed or failed (with the failure code
		/// as the reason), the line ends, and the order ends with its last line. A status already
		/// reported, or one the back office has no message for, sends nothing. A new weight of the
		/// job goes out first (ReportWeight).
		/// </summary>
		public void UpdateExistingJob(Job job, out Exception error)
		{
			error = null;
			ReportJobItems(job);
			var line = OrderLineOf(job);
			ReportWeight(job, line);
			JobStatus reported;
			if (line == null || (m_reportedStatus.TryGetValue(job.JobNumber ?? "", out reported) && reported == job.JobStatus))
				return;
			var order = ((JobExtra)job.Extra).Order;
			var now = DateTime.Now;
			switch (job.JobStatus)
			{
				case JobStatus.Processing:
					if (order != null && order.OrderState == OrderState.Received)
					{
						order.OrderState = OrderState.Started;
						Queue(new StartOrderMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, StartTime = now });
					}
					Queue(new StartOrderLineMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, OrderLineUniqueIdReference = line.OrderLineUniqueIdReference, StartTime = now });
					break;
				case JobStatus.Paused:
					Queue(new EndOrderLineMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, OrderLineUniqueIdReference = line.OrderLineUniqueIdReference, EndTime = now, OnHold = IntBoolean.True });
					break;
				case JobStatus.Completed:
				case JobStatus.Failed:
					var failed = job.JobStatus == JobStatus.Failed;
					Queue(new EndOrderLineMessage
					{
						RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, OrderLineUniqueIdReference = line.OrderLineUniqueIdReference,
						EndTime = now, ReasonNot = failed ? job.FailureCode : null, NumberExecuted = failed ? 0 : line.Amount
					});
					var lines = Session == null ? new List<Job> { job } : Session.Jobs.Where(j => j.Extra is JobExtra && ((JobExtra)j.Extra).JobSiteUniqueId == line.OrderUniqueIdReference).ToList();
					if (order != null && order.OrderState != OrderState.Ended && lines.All(j => j.JobStatus == JobStatus.Completed || j.JobStatus == JobStatus.Failed))
					{
						order.OrderState = OrderState.Ended;
						var allFailed = lines.All(j => j.JobStatus == JobStatus.Failed);
						Queue(new EndOrderMessage { RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, EndTime = now, ReasonNot = allFailed ? job.FailureCode : null, Remark = allFailed ? job.FailureText : null });
					}
					break;
				default:
					return;
			}
			m_reportedStatus[job.JobNumber ?? ""] = job.JobStatus;
		}

		/// <summary>
		/// The dispatcher is told that the job goes to the other truck (a remark on its order line);
		/// when that cannot be sent and cancelOnFailure, the order is cancelled on this truck.
		/// </summary>
		public void ReassignJobToTruck(Job job, Truck toTruck, bool cancelOnFailure)
		{
			var line = OrderLineOf(job);
			var remark = new RemarkMessage
			{
				RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Shift = ShiftCode,
				RemarkType = "REASSIGN", Remark = toTruck.TruckNo, Time = DateTime.Now
			};
			if (!SendNow(remark) && cancelOnFailure)
				Queue(CancelOrderOf(job));
		}

		/// <summary>
		/// The driver's request that the job's order is taken off this truck.
		/// </summary>
		private RequestCancelOrderMessage CancelOrderOf(Job job)
		{
			var line = OrderLineOf(job);
			var order = line == null || ((JobExtra)job.Extra).Order == null ? null : ((JobExtra)job.Extra).Order.Order;
			return new RequestCancelOrderMessage
			{
				Shift = ShiftCode, OrderNumber = order == null ? job.JobNumber : order.OrderNumber,
				SequenceNumber = order == null ? job.Sequence : order.SequenceNumber, CancelTime = DateTime.Now
			};
		}

		#endregion

		#region Reports of later jobs (their DCS messages are not written yet)

		/// <summary>
		/// The driver's answer to a dispatcher's change, as a remark on the job's order line
		/// (ACCEPTED, REJECTED, ACKNOWLEDGED; a change that could not be applied gives its reason);
		/// a new order refused is asked to be cancelled on this truck.
		/// </summary>
		public void ResponseJobOperation(JobOperation op, out Exception error)
		{
			error = null;
			var job = op.NewJob;
			var line = job == null ? null : OrderLineOf(job);
			var rejected = op.Decision == OperationDecision.Rejected;
			Queue(new RemarkMessage
			{
				RouteUniqueIdReference = job == null ? (int?)null : job.RouteId,
				OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference,
				Shift = ShiftCode,
				RemarkType = rejected ? "REJECTED" : op.Decision == OperationDecision.Acknowledged ? "ACKNOWLEDGED" : "ACCEPTED",
				Remark = op.Action.ToString(),
				ReasonNot = op.Error == OperationError.None ? null : op.Error.ToString(),
				Time = DateTime.Now
			});
			if (rejected && op.Action == OperationAction.Add && job != null)
				Queue(CancelOrderOf(job));
		}

		/// <summary>
		/// The device's position, on the route being driven: coordinates in millionths of a degree
		/// (X the longitude, Y the latitude), the speed in km/h when the device knows it.
		/// </summary>
		public void UpdateLocation(LocationData newLocation)
		{
			Queue(new GpsLocationMessage
			{
				XCoord = (int)Math.Round(newLocation.Longitude * 1e6),
				YCoord = (int)Math.Round(newLocation.Latitude * 1e6),
				RouteUniqueIdReference = Session == null || Session.CurrentRoute == null ? (int?)null : Session.CurrentRoute.RouteUniqueId,
				Time = newLocation.Time == default(DateTime) ? DateTime.Now : newLocation.Time,
				Speed = newLocation.Speed >= 0 ? (int?)Math.Round(newLocation.Speed.Value * 3.6) : null
			});
		}

		/// <summary>
		/// The driver's text goes out with the next flush; it is delivered once the back office took it.
		/// </summary>
		public void SendDriverMessageToDispatcher(DriverMessage msg)
		{
			Queue(new MessageFromMobileMessage(msg));
		}

		/// <summary>
		/// Each job's new place in the route, as a remark (SEQUENCE) on its order line.
		/// </summary>
		public void UpdateSequences(List<Job> sequenceUpdatedJobs)
		{
			foreach (var job in sequenceUpdatedJobs)
			{
				var line = OrderLineOf(job);
				Queue(new RemarkMessage
				{
					RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Shift = ShiftCode,
					RemarkType = "SEQUENCE", RemarkAmount = job.Sequence, Time = DateTime.Now
				});
			}
		}

		public void RegisterFailedHouseHoldWaste(Job job, string reason)
		{
		}

		// The DCS back office serves no documents, and no caller waits on this.
		public void DownloadDocument(int fileId, Action callback)
		{
		}

		public void ReportError(string deviceId)
		{
			m_server.ReportError(deviceId);
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
			m_server.SendFeedbackApp(deviceId, comment, rating);
		}

		public void ReportErrorAndLogs(string deviceId, DateTime startTime, DateTime endTime)
		{
			m_server.ReportErrorsAndLogs(deviceId, startTime, endTime);
		}

		/// <summary>
		/// The back office's sticky notes for the device; none when it cannot be asked.
		/// </summary>
		public Task<List<Model.Login.StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			return Task.Run(() => m_server.ReceiveStickyNotes(deviceId)).ContinueWith(t =>
			{
				if (!t.IsFaulted)
					return t.Result;
				Logger.Error(LogSource, t.Exception.GetBaseException());
				return new List<Model.Login.StickyNote>();
			});
		}

		#endregion
	}
}
