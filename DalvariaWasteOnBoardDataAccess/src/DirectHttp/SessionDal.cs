/*
 * Turns the driver app's reports into queued messages and posts them to the server in batches,
 * each batch sent as one XML request document through DalvariaServer. The answer is read for
 * acknowledged message ids, status texts and job updates from the back office. Queue adds messages
 * to m_msgBuff under m_buffLock; Flush takes as many as fit under ServerMaxRequestLength, posts
 * them, and HandleAnswer moves accepted ones to the archive and switches the timer between its
 * normal and burst interval. SendNow and Ask skip the buffer and post one message at once. After
 * deserialization, SessionRestored must run before anything is queued or flushed, because the
 * locks and the timer are not restored.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Feedback;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using System.Linq;
using System.Threading.Tasks;
using Job = Dalvaria.WasteOnBoard.Model.Job;
using Route = Dalvaria.WasteOnBoard.Model.Route;
using Session = Dalvaria.WasteOnBoard.Model.Session;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp {
    [Serializable]
    public partial class SessionDal : ISessionDal, IDisposable {
        /// <summary>
        /// Not marked NonSerialized, so it is written out along with the session data layer.
        /// </summary>
        private DalvariaServer m_server;
        /// <summary>
        /// The answer to the last login, read by LoadSession and LoadUpgradeInfo; after a restore
        /// it is null, so LoadSession asks the server again.
        /// </summary>
        [NonSerialized]
        private XPathDocument m_xmlDoc;

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, so
        /// subscribers are not serialized with the object.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler<StatusReportArgs> StatusReport;
        /// <summary>
        /// Raised by HandleAnswer with one Add or Modify operation per job the server sent.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler<JobRemoteUpdateRequestedEventArgs> JobRemoteUpdateRequested;
        /// <summary>
        /// Raised by StartDataSync before its background flushing begins.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler<DataSyncStartedEventArgs> DataSyncStarted;
        /// <summary>
        /// Raised after each Flush whose post reached the server, with both arguments null.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler<DataSyncEndedEventArgs> DataSyncEnded;

        // Message buffer for saving unsent outgoing messages
        private List<Request.Message> m_msgBuff;
        /// <summary>
        /// Not serialized, so after deserialization this lock is null until something assigns it
        /// again; the buffer must not be locked before then.
        /// </summary>
        [NonSerialized]
        private Object m_buffLock;

        // archived messages log for debug purpose
        private List<Request.Message> m_msgArchived;
        // the ids of the jobs' pictures queued
        private HashSet<long> m_sentPictures = new HashSet<long>();

        // automatic sending timer
        [NonSerialized] private System.Threading.Timer m_timer;
        /// <summary>
        /// The timer itself is NonSerialized, but its intervals and burst flag survive
        /// serialization, so a restored instance can start it again with the same timing.
        /// </summary>
        private System.Int32 m_interval;
        /// <summary>
        /// Milliseconds, used while messages are still waiting after an answer (5 s by default,
        /// against 60 s normally).
        /// </summary>
        private System.Int32 m_intervalInBurstMode;
        /// <summary>
        /// Set by HandleAnswer after each answer: true while anything is left in the buffer.
        /// </summary>
        private System.Boolean m_burstModeEnabled;

        /// <summary>
        /// Also NonSerialized, so it is null after deserialization until reassigned, the same as
        /// the buffer lock.
        /// </summary>
        [NonSerialized]
        private Object m_flushAndWaitLock;
        /// <summary>
        /// Once set by Dispose, StartTimer creates no timer and OnTimer no longer flushes.
        /// </summary>
        private System.Boolean m_isDisposed;

        /// <summary>
        /// An upper limit on request size, declared for sending to the server.
        /// </summary>
        private const int ServerMaxRequestLength = 30000;

        /// <summary>
        /// Copied into the server proxy at every post, so a change takes effect on the next send.
        /// </summary>
        public System.String ServerUrl { get; set; }
        /// <summary>
        /// Applied only when positive; zero or less leaves the proxy's own timeout in place.
        /// </summary>
        public System.Int32 RequestTimeout { get; set; }

        private static readonly System.String LogSource = null;

        /// <summary>
        /// How the last exchange with the server went; not kept over a restore.
        /// </summary>
        [NonSerialized]
        private OnlineState m_onlineState;

        /// <summary>
        /// The timer is not started here; StartCommunication or SessionRestored starts it.
        /// </summary>
        public SessionDal() {
            m_server = new DalvariaServer();
            m_msgBuff = new List<Request.Message>();
            m_msgArchived = new List<Request.Message>();
            m_interval = 60 * 1000;
            m_intervalInBurstMode = 5 * 1000;
            m_buffLock = new Object();
            m_flushAndWaitLock = new Object();
        }

        #region Sending

        /// <summary>
        /// Values come as name/value pairs; a trailing name without a value is ignored and null
        /// values write nothing. The message is returned so a caller can add more data after it is
        /// queued.
        /// </summary>
        private Request.Message Queue(Request.Message msg, params object[] namesAndValues) {
            Helpers.AddValues(msg.Data, namesAndValues);
            // The back link is set again by SessionRestored after a restore.
            msg.SessionDal = this;
            lock (m_buffLock)
                m_msgBuff.Add(msg);
            return msg;
        }

        /// <summary>
        /// A report no message class of its own stands for: the process name and its values.
        /// </summary>
        private Request.Message Queue(string processName, params object[] namesAndValues) {
            // The session key is read now, when the message is made, not when it is sent.
            return Queue(new Request.Message(SessionKey, processName), namesAndValues);
        }

        /// <summary>
        /// Queues a job's request; errors come back through error instead of being thrown.
        /// </summary>
        private void Queue(Request.Message msg, out Exception error, params object[] namesAndValues) {
            // Reset first, so the caller sees null when the message was queued without error.
            error = null;
            try {
                Queue(msg, namesAndValues);
            } catch (Exception ex) {
                error = ex;
            }
        }

        /// <summary>
        /// Sends one request at once, past the buffer, and returns the server's answer.
        /// </summary>
        private XPathDocument SendNow(Request.Message msg, params object[] namesAndValues) {
            // The message never enters the buffer, so HandleAnswer finds nothing to remove or
            // archive for it; a failed post throws to the caller.
            Helpers.AddValues(msg.Data, namesAndValues);
            var batch = new List<Request.Message> { msg };
            var doc = Post(batch);
            HandleAnswer(doc, batch);
            return doc;
        }

        /// <summary>
        /// A question the server answers at once: true unless it refuses (an Error element) or
        /// cannot be reached.
        /// </summary>
        private bool Ask(string processName, params object[] namesAndValues) {
            try {
                // True only when the answer holds no Error element anywhere, so a refusal and an
                // unreachable server both give false.
                return SendNow(new Request.Message(SessionKey, processName), namesAndValues)
                    .CreateNavigator().SelectSingleNode("//Error") == null;
            } catch (Exception) {
                return false;
            }
        }

        private XPathDocument Post(List<Request.Message> batch) {
            // Url and timeout are set on the proxy before every post.
            m_server.Url = ServerUrl;
            if (RequestTimeout > 0)
                m_server.RequestTimeout = RequestTimeout;
            // Connecting while the call runs, then Online or Offline; the exception is rethrown
            // with its stack kept.
            m_onlineState = OnlineState.Connecting;
            try {
                var doc = m_server.Send(ToXml(batch), batch);
                m_onlineState = OnlineState.Online;
                return doc;
            } catch (Exception) {
                m_onlineState = OnlineState.Offline;
                throw;
            }
        }

        /// <summary>
        /// The request document: one Request element per message, with its id, process name,
        /// session key and time, and one Data element per value.
        /// </summary>
        private string ToXml(IEnumerable<Request.Message> batch) {
            // The writer uses the en-US culture, so numbers written as text follow it.
            var text = new System.IO.StringWriter(Helpers.Culture);
            using (var w = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true })) {
                w.WriteStartElement("Requests");
                // A missing session key is written as an empty attribute, not left out.
                w.WriteAttributeString("session", SessionKey ?? "");
                w.WriteAttributeString("maxRequestLength", ServerMaxRequestLength.ToString(Helpers.Culture));
                foreach (var msg in batch) {
                    w.WriteStartElement("Request");
                    w.WriteAttributeString("id", msg.Id);
                    // Without a process name the message's class name is used, so a message class
                    // stands for its own process.
                    w.WriteAttributeString("process", msg.ProcessName ?? msg.GetType().Name);
                    w.WriteAttributeString("session", msg.SessionKey ?? "");
                    w.WriteAttributeString("time", msg.SentTime.ToString("s", Helpers.Culture));
                    // A copy, so the message's own Data stays as queued. The message's public
                    // simple members are then added under their plain names; members declared by
                    // Request.Message or its bases are skipped, so only a subclass's own members
                    // go out, and one with the same name as a Data entry overwrites it.
                    var data = new Dictionary<string, string>(msg.Data);
                    Helpers.AddValue(data, null, msg, typeof(Request.Message));
                    foreach (var item in data) {
                        w.WriteStartElement("Data");
                        w.WriteAttributeString("name", item.Key);
                        w.WriteString(item.Value);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return text.ToString();
        }

        /// <summary>
        /// Posts the buffered messages, as many as fit in one request (or an empty request, which
        /// asks the server for what it has). Returns false when the server could not be reached.
        /// </summary>
        public bool Flush() {
            // Only one Flush runs at a time; OnTimer only tries this lock, so a tick that finds a
            // flush running does nothing.
            lock (m_flushAndWaitLock) {
                var batch = new List<Request.Message>();
                bool all;
                int length = 0;
                lock (m_buffLock) {
                    foreach (var msg in m_msgBuff) {
                        // Each message is measured as its own complete request document. With the
                        // 30000 limit and three messages of 12000, the first two make 24000, the
                        // third would make 36000, so two go and all is false. The first message is
                        // always taken, whatever its size.
                        var size = ToXml(new[] { msg }).Length;
                        if (batch.Count > 0 && length + size > ServerMaxRequestLength)
                            break;
                        length += size;
                        batch.Add(msg);
                    }
                    // Decided under the buffer lock; messages queued after this are left for a
                    // later flush.
                    all = batch.Count == m_msgBuff.Count;
                }
                // An empty batch gets an EmptyMessage so the server can still answer with what it
                // holds; a batch holding the whole buffer ends with an EndQueueMessage. Neither is
                // in the buffer.
                if (batch.Count == 0)
                    batch.Add(new EmptyMessage(SessionKey));
                else if (all)
                    batch.Add(new EndQueueMessage(SessionKey));
                foreach (var msg in batch) {
                    // Every message of the batch, added ones too, is marked Sending and told
                    // before the post.
                    msg.Status = Request.Message.SendStatus.Sending;
                    msg.OnBeforeSend();
                }
                XPathDocument doc;
                try {
                    doc = Post(batch);
                } catch (Exception ex) {
                    // The failed messages stay in the buffer, so the next flush sends them again.
                    foreach (var msg in batch) {
                        msg.Status = Request.Message.SendStatus.SendFailed;
                        msg.OnSendFailed(ex);
                    }
                    // The exception's text reaches StatusReport subscribers.
                    OnStatusReport(ex.Message);
                    return false;
                }
                // The answer is handled before DataSyncEnded is raised, so subscribers see the
                // buffer already updated.
                HandleAnswer(doc, batch);
                DataSyncEnded?.Invoke(this, new DataSyncEndedEventArgs(null, null));
                return true;
            }
        }

        /// <summary>
        /// Flushes until the buffer is empty, the server cannot be reached, or a post leaves it as
        /// it was (messages still waiting for their ack). Returns whether everything went out.
        /// </summary>
        public bool FlushAndWait() {
            // Stops once a flush no longer lowers the count. With 10 waiting, a flush leaving 4
            // loops again; if the next one still leaves 4 (messages waiting for acks), it stops
            // and returns false.
            int before = UnsentMessageCount;
            while (Flush() && UnsentMessageCount > 0 && UnsentMessageCount < before)
                before = UnsentMessageCount;
            return UnsentMessageCount == 0;
        }

        /// <summary>
        /// Reads the server's answer: acknowledged ids, a status text, job updates. A sent message
        /// leaves the buffer for the archive once the server took it, or, when it needs an ack,
        /// once acknowledged.
        /// </summary>
        private void HandleAnswer(XPathDocument doc, List<Request.Message> batch) {
            // The ids the server acknowledged in this answer.
            var acks = DataAccess.Xml.Ack.Load(doc);
            foreach (var msg in batch) {
                if (acks.Contains(msg.Id))
                    msg.GotAck = true;
                // A message needing an ack that has not come stays in the buffer and goes out
                // again with the next flush. GotAck is never reset, so an ack seen once still
                // counts later.
                if (msg.RequireAckFromServer && !msg.GotAck)
                    continue;
                msg.Status = Request.Message.SendStatus.SendSucced;
                msg.OnSendSucceed();
                lock (m_buffLock) {
                    // Remove is false for messages that were never buffered, such as EmptyMessage,
                    // EndQueueMessage or those sent by SendNow, so they are not archived.
                    if (m_msgBuff.Remove(msg))
                        m_msgArchived.Add(msg);
                }
            }
            var nav = doc.CreateNavigator();
            // Each Status element of the answer raises StatusReport once.
            foreach (XPathNavigator status in nav.Select("//Status"))
                OnStatusReport(status.Value);
            var processes = nav.SelectSingleNode("//Processes");
            // Jobs are read only when a session exists. A job whose number is already in the
            // session becomes a Modify, any other an Add.
            if (processes != null && Session != null) {
                var ackId = processes.GetAttribute("ackId", "");
                try {
                    var jobs = new JobCollection();
                    DataAccess.Xml.Job.Load(Session, jobs, doc);
                    var ops = new JobOperationCollection();
                    foreach (var job in jobs)
                        ops.Add(new JobOperation(job, Session.Jobs.Any(j => j.JobNumber == job.JobNumber) ? OperationAction.Modify : OperationAction.Add));
                    JobRemoteUpdateRequested?.Invoke(this, new JobRemoteUpdateRequestedEventArgs(ops));
                    // The ack is queued, not sent, so it goes with the next flush and only after
                    // the handlers returned without an exception.
                    if (ackId != "")
                        Queue(new AckMessage(SessionKey, ackId));
                } catch (Exception ex) {
                    // If reading the jobs or a handler throws, an error message with the queue id,
                    // the ack id and the exception text is queued in place of the ack.
                    Queue(new ErrorMessage(SessionKey, processes.GetAttribute("queueId", ""), ackId, ex.Message));
                }
            }
            lock (m_buffLock)
                m_burstModeEnabled = m_msgBuff.Count > 0;
            // Applies the interval chosen above to a running timer.
            UpdateTimer();
        }

        private void OnStatusReport(string status) {
            StatusReport?.Invoke(this, new StatusReportArgs(status));
        }

        private void StartTimer() {
            // First tick and period are both the normal interval; nothing happens when a timer
            // already exists or the layer is disposed.
            if (m_timer == null && !m_isDisposed)
                m_timer = new System.Threading.Timer(OnTimer, null, m_interval, m_interval);
        }

        private void StopTimer() {
            if (m_timer != null) {
                // Set back to null so StartTimer can make a new one.
                m_timer.Dispose();
                m_timer = null;
            }
        }

        /// <summary>
        /// Burst mode, while more is waiting than one request took, sends at the shorter interval.
        /// </summary>
        private void UpdateTimer() {
            // Without a running timer nothing changes, and StartTimer later starts at the normal
            // interval, not the burst one.
            var interval = m_burstModeEnabled ? m_intervalInBurstMode : m_interval;
            if (m_timer != null)
                m_timer.Change(interval, interval);
        }

        private void OnTimer(object state) {
            // With AutoDataSyncEnabled false the timer keeps ticking but sends nothing.
            if (AutoDataSyncEnabled && !m_isDisposed && Monitor.TryEnter(m_flushAndWaitLock)) {
                try {
                    Flush();
                } finally {
                    Monitor.Exit(m_flushAndWaitLock);
                }
            }
        }

        #endregion

        #region ISessionDal

        public Session Session { get; set; }
        public string SessionKey { get; set; }
        public string ShiftCode { get; set; }
        /// <summary>
        /// True by default, so the timer flushes unless a caller turns this off.
        /// </summary>
        public bool AutoDataSyncEnabled { get; set; } = true;
        public DateTime? MileageCalibratedTime { get; set; }
        public DateTime? LogoffTime { get; set; }
        public bool IsDisposed { get { return m_isDisposed; } }

        /// <summary>
        /// Read under the buffer lock, as HandleAnswer and Queue change the list from other
        /// threads.
        /// </summary>
        public int UnsentMessageCount {
            get {
                lock (m_buffLock)
                    return m_msgBuff.Count;
            }
        }

        /// <summary>
        /// Messages the server has taken, kept for debugging.
        /// </summary>
        public int ArchivedMessageCount {
            get {
                lock (m_buffLock)
                    return m_msgArchived.Count;
            }
        }

        /// <summary>
        /// The state of the last post; before any send, and after a restore, it is the enum's
        /// default value.
        /// </summary>
        public OnlineState IsOnline() {
            return m_onlineState;
        }

        /// <summary>
        /// Sent at once: the answer holds the session key and the session's data, kept for
        /// LoadSession and LoadUpgradeInfo.
        /// </summary>
        public LoginResult LogIn(DeviceLoginInfo user) {
            try {
                // The user's readable simple members go out as "Login.Member" entries. Any
                // exception, including an unreachable server, becomes a failed result below.
                var doc = SendNow(new LoginMessage(user, null), "Login", user);
                // Kept even when the answer is a refusal, so LoadUpgradeInfo can read an upgrade
                // from it.
                m_xmlDoc = doc;
                var nav = doc.CreateNavigator();
                var error = nav.SelectSingleNode("//Error");
                var result = new LoginResult { Success = error == null, Routes = new List<Route>() };
                // An upgrade the server names comes with its answer, a refusal too.
                var upgrade = nav.SelectSingleNode("//Upgrade");
                if (upgrade != null) {
                    result.UpgradeRequired = true;
                    // LoadUpgradeInfo reads the answer stored just above.
                    result.Upgrade = new UpgradeInfo(ServerUrl);
                    LoadUpgradeInfo(result.Upgrade);
                }
                if (error != null) {
                    result.Error = new Exception(error.Value);
                    return result;
                }
                // Null when the answer has no Session key attribute.
                var key = nav.SelectSingleNode("//Session/@key");
                result.SessionKey = key != null ? key.Value : null;
                DataAccess.Xml.Route.Load(result.Routes, doc, Session);
                var plate = nav.SelectSingleNode("//Session/TruckPlateNumber");
                result.PlateNum = plate != null ? plate.Value : null;
                // With a session object and a key, the key goes to Session.Key and the session is
                // filled from this answer; otherwise the key, possibly null, is stored in this
                // layer's SessionKey.
                if (Session != null && result.SessionKey != null) {
                    Session.Key = result.SessionKey;
                    LoadSession();
                } else {
                    SessionKey = result.SessionKey;
                }
                return result;
            } catch (Exception ex) {
                return new LoginResult { Success = false, Error = ex };
            }
        }

        public LogOffResult LogOff(bool isAutoLogoff, bool waitUntilReady) {
            // The logoff is queued with everything else still waiting, so it goes out behind
            // earlier messages.
            Queue(new LogoffMessage(Session, isAutoLogoff));
            LogoffTime = DateTime.Now;
            // Without waiting, the result only says whether one flush reached the server.
            if (!waitUntilReady)
                return new LogOffResult(Flush(), null);
            var done = FlushAndWait();
            // The timer stops only when everything went out; otherwise it keeps sending what is
            // left.
            if (done)
                StopTimer();
            // With three messages left the error reads "3 messages could not be sent."
            return new LogOffResult(done, done ? null : new Exception(UnsentMessageCount + " messages could not be sent."));
        }

        public Task<LogOffResult> LogOffAsync() {
            // Always a manual logoff that waits until everything went out or progress stops.
            return Task.Run(() => LogOff(false, true));
        }

        public void StartCommunication() {
            StartTimer();
        }

        public void Disconnect() {
            StopTimer();
        }

        public void StartDataSync(string msg) {
            DataSyncStarted?.Invoke(this, new DataSyncStartedEventArgs(msg));
            // The flushing runs on a pool thread and its result is dropped; each flush that
            // reaches the server raises DataSyncEnded.
            ThreadPool.QueueUserWorkItem(_ => FlushAndWait());
        }

        public void QueryJobOperations() {
            // With an empty buffer this sends an EmptyMessage, which gives the server a chance to
            // send job updates.
            Flush();
        }

        /// <summary>
        /// Fills the session from the server's last answer (the login), or asks for it again.
        /// </summary>
        public void LoadSession() {
            // A fresh answer fetched here is not stored in m_xmlDoc. Session must not be null.
            var doc = m_xmlDoc ?? SendNow(new EmptyMessage(SessionKey));
            DataAccess.Xml.Session.Load(doc, Session);
            DataAccess.Xml.Job.Load(Session, Session.Jobs, doc);
            // Depots and fuel stations are cleared before loading; jobs are loaded into the
            // existing collection.
            Session.Depots.Clear();
            DataAccess.Xml.Depots.Load(Session.Depots, doc);
            Session.FuelStations.Clear();
            DataAccess.Xml.FuelStations.Load(Session.FuelStations, doc);
            DataAccess.Xml.Checklist.LoadRunChecklist(Session, doc);
            DataAccess.Xml.Code.LoadActionCodes(Session, doc);
        }

        /// <summary>
        /// The session is stored with this layer by the session manager; what is still waiting
        /// is handed to the server first.
        /// </summary>
        public void SaveSession() {
            // Only flushes; a failed flush leaves the messages buffered with the stored layer.
            Flush();
        }

        /// <summary>
        /// After a restore the locks and the timer are made again and the queue is linked back.
        /// </summary>
        public void SessionRestored() {
            // The locks must exist before the buffer is locked by anything else; then messages are
            // linked back and the timer started.
            m_buffLock = new Object();
            m_flushAndWaitLock = new Object();
            foreach (var msg in m_msgBuff)
                msg.SessionDal = this;
            StartTimer();
        }

        public void LoadUpgradeInfo(UpgradeInfo info) {
            // Does nothing when there is no login answer or it names no upgrade.
            var upgrade = m_xmlDoc == null ? null : m_xmlDoc.CreateNavigator().SelectSingleNode("//Upgrade");
            if (upgrade == null)
                return;
            info.Version = upgrade.GetAttribute("version", "");
            info.AppBundle = upgrade.GetAttribute("bundle", "");
            // An empty or missing url attribute falls back to ServerUrl.
            info.SetServerUrl(upgrade.GetAttribute("url", "") != "" ? upgrade.GetAttribute("url", "") : ServerUrl);
            info.GetDownloadLocation();
        }

        public void StartRun() {
            Queue(new StartRunMessage(Session));
        }

        public void StartRun(int odoMeter) {
            Queue(new StartRunMessage(Session), "OdoMeter", odoMeter);
        }

        public void UpdateExistingJob(Job job, out Exception error) {
            // Errors while queueing the job come back through error. A picture goes only when it
            // has an id that m_sentPictures did not hold yet, so each picture id is queued once;
            // that set is serialized with the layer.
            Queue(new JobMessage(Session, job), out error, "Job", job);
            // a picture taken on the job goes once, its file to the images address with the batch
            foreach (var picture in job.Pictures.Where(p => p.Id.HasValue && m_sentPictures.Add(p.Id.Value)))
                Queue(new JobAttachmentMessage(Session, job, picture));
        }

        public void CreateNewJob(Job job, out Exception error) {
            Queue(new AddJobMessage(SessionKey, job), out error, "Job", job);
        }

        public void ResponseJobOperation(JobOperation op, out Exception error) {
            // JobNumber is written only for an operation with a new job; otherwise the null value
            // writes nothing.
            Queue(new JobResponseMessage(SessionKey, op), out error, "JobNumber", op.NewJob != null ? op.JobNumber : null, "Action", op.Action, "Status", op.Status);
        }

        public void ReassignJobToTruck(Job job, Truck toTruck, bool cancelOnFailure) {
            // The job and truck are written member by member, as "Job.Member" and
            // "ToTruck.Member".
            Queue(new JobReassignMessage(Session, job, toTruck, cancelOnFailure), "Job", job, "ToTruck", toTruck, "CancelOnFailure", cancelOnFailure);
        }

        public void ReportSignature(Job job) {
            Queue(new JobMessage(Session, job), "Signature", job);
        }

        public void UpdateLocation(LocationData newLocation) {
            Queue(new GpsMessage(SessionKey, newLocation), "Location", newLocation);
        }

        public void AddTipRecord(TipRecord rec) {
            Queue(new AddTipRecordMessage(Session, rec), "TipRecord", rec);
        }

        public void DeleteTipRecord(TipRecord rec) {
            Queue(new DeleteTipRecordMessage(Session, rec), "TipRecord", rec);
        }

        public void AddFuelStopRecord(FuelStopRecord rec) {
            Queue(new AddFuelStopRecordMessage(Session, rec), "FuelStopRecord", rec);
        }

        public void DeleteFuelStopRecord(FuelStopRecord rec) {
            Queue(new DeleteFuelStopRecordMessage(Session, rec), "FuelStopRecord", rec);
        }

        public void AddBinTrackingRecord(BinItem bin, BinMovement record) {
            Queue(new AddBinTrackingRecordMessage(SessionKey, bin, record), "Bin", bin, "Record", record);
        }

        public void SendDriverMessageToDispatcher(DriverMessage msg) {
            Queue(new DriverMessageMessage(SessionKey, msg), "Message", msg);
        }

        public void AddVehicleDefect(VehicleDefectItem defect) {
            Queue(new DeviceStatusNoteMessage(SessionKey, defect), "Defect", defect);
        }

        public void ShiftPersonOff(string driverNumber, int driverSequence) {
            // The current ShiftCode is read when the message is queued.
            Queue("SHIFTPERSONOFF", "DriverNumber", driverNumber, "DriverSequence", driverSequence, "ShiftCode", ShiftCode);
        }

        public void ShiftPersonOn(string driverNumber, int driverSequence) {
            Queue("SHIFTPERSONON", "DriverNumber", driverNumber, "DriverSequence", driverSequence, "ShiftCode", ShiftCode);
        }

        public void DriverChange(int driverSequence) {
            Queue("DRIVERCHANGE", "DriverSequence", driverSequence);
        }

        public void StartBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime) {
            Queue("STARTBREAKDRIVER", "AtHomeBase", atHomeBase, "Driver", driver, "UpdateInitTime", updateInitTime);
        }

        public void EndBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime) {
            Queue("ENDBREAKDRIVER", "AtHomeBase", atHomeBase, "Driver", driver, "UpdateInitTime", updateInitTime);
        }

        public void StartBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver) {
            Queue("STARTBREAKCODRIVER", "AtHomeBase", atHomeBase, "Driver", driver, "UpdateStartTimeDriver", updateStartTimeDriver);
        }

        public void EndBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver) {
            Queue("ENDBREAKCODRIVER", "AtHomeBase", atHomeBase, "Driver", driver, "UpdateStartTimeDriver", updateStartTimeDriver);
        }

        public void StartBreakTeam(bool atHomeBase, bool updateStartTime) {
            Queue("STARTBREAKTEAM", "AtHomeBase", atHomeBase, "UpdateStartTime", updateStartTime);
        }

        public void UpdateSequences(List<Job> sequenceUpdatedJobs) {
            // Job numbers are added as Job0, Job1 and so on in list order; three jobs give Job0 to
            // Job2.
            var msg = Queue("SEQUENCE");
            for (int i = 0; i < sequenceUpdatedJobs.Count; i++)
                Helpers.AddValues(msg.Data, "Job" + i, sequenceUpdatedJobs[i].JobNumber);
        }

        public void ReportActivity(BaseActivity ba) {
            // Type is the activity's runtime class name.
            Queue("ACTIVITY", "Type", ba.GetType().Name, "Activity", ba);
        }

        public void StartRoute(Route route) {
            Queue("STARTROUTE", "Route", route);
        }

        public void EndRoute(Route route) {
            Queue("ENDROUTE", "Route", route);
        }

        public void CancelRoute(Route route) {
            Queue("CANCELROUTE", "Route", route);
        }

        public void RequestPreDrivenRoute(Route route) {
            Queue("PREDRIVENROUTE", "Route", route);
        }

        /// <summary>
        /// The enum values are the back office's codes.
        /// </summary>
        public int ConvertActivityItemRefueledItemRefueled(RefuellingActivity.ActivityItemRefueled refueled) {
            // The enum value itself is the number sent.
            return (int)refueled;
        }

        public int ConvertActivityReasonTypeIntoReasonType(DefaultActivity.ActivityReasonType type) {
            return (int)type;
        }

        public void ReportError(string deviceId) {
            Queue("DEVICEERROR", "DeviceId", deviceId);
        }

        public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating) {
            Queue("APPFEEDBACK", "DeviceId", deviceId, "Comment", comment, "Rating", rating);
        }

        public void ReportErrorAndLogs(string deviceId, DateTime startTime, DateTime endTime) {
            // The same DEVICEERROR process as ReportError, with the period's times added in the
            // sortable "s" format.
            Queue("DEVICEERROR", "DeviceId", deviceId, "StartTime", startTime, "EndTime", endTime);
        }

        /// <summary>
        /// Asked at once; each StickyNote element of the answer is a note.
        /// </summary>
        public Task<List<Model.Login.StickyNote>> ReceiveStickyNotes(string deviceId) {
            // Runs on a pool thread; if the post fails, the task ends faulted. A priority that
            // does not parse is 0.
            return Task.Run(() => {
                var doc = SendNow(new Request.Message(SessionKey, "STICKYNOTES"), "DeviceId", deviceId);
                var notes = new List<Model.Login.StickyNote>();
                foreach (XPathNavigator n in doc.CreateNavigator().Select("//StickyNote")) {
                    int priority;
                    int.TryParse(n.GetAttribute("priority", ""), out priority);
                    notes.Add(new Model.Login.StickyNote { StatusId = n.GetAttribute("id", ""), Title = n.Value, Priority = priority });
                }
                return notes;
            });
        }

        /// <summary>
        /// Asks the server for the document; the callback runs once it answered.
        /// </summary>
        public void DownloadDocument(int fileId, Action callback) {
            // The callback runs whether Ask returned true or false.
            Task.Run(() => Ask("DOCUMENT", "FileId", fileId)).ContinueWith(_ => callback());
        }

        public bool RegisterContainerPlacement(Model.Dorbeno.JobAddress address) {
            // Answered at once; false when refused or when the server cannot be reached.
            return Ask("CONTAINERPLACEMENT", "Address", address);
        }

        public bool RegisterContainer(Job job, string containerNumber, Model.ContainerRegistration.ContainerPickupType containerPickupType, Model.ContainerRegistration.AfterReject afterReject) {
            return Ask("REGISTERCONTAINER", "JobNumber", job.JobNumber, "ContainerNumber", containerNumber, "PickupType", containerPickupType, "AfterReject", afterReject);
        }

        public bool ForceToRegisterContainer(Job job, string containerNumber, Model.ContainerRegistration.ContainerPickupType containerPickupType) {
            return Ask("FORCEREGISTERCONTAINER", "JobNumber", job.JobNumber, "ContainerNumber", containerNumber, "PickupType", containerPickupType);
        }

        public bool ValidContainerExchange(Model.ContainerRegistration.ContainerExchange exchange) {
            return Ask("CONTAINEREXCHANGE", "Exchange", exchange);
        }

        public bool ForceContainerExchange(Model.ContainerRegistration.ContainerExchange exchange) {
            return Ask("FORCECONTAINEREXCHANGE", "Exchange", exchange);
        }

        public void RegisterStartTimeOfExchange(Model.ContainerRegistration.ContainerExchange exchange) {
            // The local time at queueing, not at sending, is written.
            Queue("EXCHANGESTART", "Exchange", exchange, "Time", DateTime.Now);
        }

        public void RegisterEndTimeOfExchange(Model.ContainerRegistration.ContainerExchange exchange) {
            Queue("EXCHANGEEND", "Exchange", exchange, "Time", DateTime.Now);
        }

        public bool StartTripRegistration() {
            // Asked at once, unlike EndTripRegistration, which is queued.
            return Ask("STARTTRIP", "ShiftCode", ShiftCode);
        }

        public void EndTripRegistration() {
            Queue("ENDTRIP", "ShiftCode", ShiftCode);
        }

        public void ActivatedEBA(bool activated, string documentId, int routeId, string wasteFlowNumber, int order = 0, int orderline = 0) {
            // Order and OrderLine are sent as 0 when not given.
            Queue("EBA", "Activated", activated, "DocumentId", documentId, "RouteId", routeId, "WasteFlowNumber", wasteFlowNumber, "Order", order, "OrderLine", orderline);
        }

        public void FirstEvacuation(Job job) {
            Queue("FIRSTEVACUATION", "JobNumber", job.JobNumber);
        }

        public void LastEvacuation(Job job) {
            Queue("LASTEVACUATION", "JobNumber", job.JobNumber);
        }

        public void FirstEvacuation(Route route) {
            Queue("FIRSTEVACUATION", "Route", route);
        }

        public void LastEvacuation(Route route) {
            Queue("LASTEVACUATION", "Route", route);
        }

        public void RegisterFailedHouseHoldWaste(Job job, string reason) {
            Queue("FAILEDHOUSEHOLDWASTE", "JobNumber", job.JobNumber, "Reason", reason);
        }

        public void RegisterGully(Model.Gully.Gully gully) {
            Queue("GULLY", "Gully", gully);
        }

        public void Dispose() {
            // Buffered messages stay unsent; Flush can still be called directly after this.
            m_isDisposed = true;
            StopTimer();
        }

        #endregion
    }
}
