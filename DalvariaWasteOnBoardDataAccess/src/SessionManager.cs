/*
 * Keeps every session on disk, each in its own folder under LocalDataPath, along with an XML index
 * of them, and saves a session in the background whenever it changes. SaveSession checks the key,
 * finds or adds the index entry and hooks the session's change events on first use. It then passes
 * the save to a batching thread when OptimizedSessionSaving is on, or else to a shared
 * BackgroundWorker. Both paths end in DoSaveSession, which writes the session and its DAL and then
 * the index. Load reads the index once; FlushPendingSave waits for outstanding saves; LogOff stops
 * the automatic saves and saves one last time.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model;
using System.ComponentModel;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Util;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess
{
    public partial class SessionManager
    {
        #region Constructors

        /// <summary>
        /// Private, so Instance is the way in. The static worker is created only by the first
        /// manager, and its DoWork handler stays bound to that manager.
        /// </summary>
        private SessionManager()
        {
            LogSource = "SessionManager";
            SessionDataFilename = "Session.bin";
            SessionDalDataFilename = "SessionDal.bin";
            IndexFilename = "SessionIndex.xml";
            m_sessionSaver = new SessionSaver(this);
            _lastMissedSaveSessionArgLock = new object();
            if (_saveSessionWorker == null)
            {
                _saveSessionWorker = new BackgroundWorker();
                _saveSessionWorker.DoWork += DoSaveSession;
                _saveSessionWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            }
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Created on first read and kept for the life of the process.
        /// </summary>
        public static SessionManager Instance
        {
            get
            {
                if (s_singltonInstance == null)
                    s_singltonInstance = new SessionManager();

                return s_singltonInstance;
            }
        }

        #endregion

        #region Fields

        private string m_localDataPath;
        private static SessionManager s_singltonInstance = null;
        private static string LogSource;

        #endregion

        #region Properties

        public string LocalDataPath
        {
            set { m_localDataPath = value; }
        }

        public SessionInfoIndex SessionInfoList
        {
            get { return m_sessionInfoList; }
        }

        private SessionInfoIndex m_sessionInfoList;

        /// <summary>
        /// Guards the index: the saves write it from their own thread.
        /// </summary>
        private readonly object m_indexLock = new object();

        #endregion

        #region Implementation

        /// <summary>
        /// Once hooked, every Updated or StatusUpdated of the session and every DataSyncEnded of
        /// its DAL calls SaveSession again. A DAL attached to the session later is not hooked.
        /// </summary>
        private void HookupEvents(Model.Session session)
        {
            session.Updated += session_Updated;
            session.StatusUpdated += session_StatusUpdated;
            if (session.SessionDal != null)
                session.SessionDal.DataSyncEnded += SessionDal_DataSyncEnded;
        }

        /// <summary>
        /// Mirror of HookupEvents, used by LogOff and RemoveSession so that later changes stop
        /// triggering saves.
        /// </summary>
        private void UnHookEvents(Model.Session session)
        {
            session.Updated -= session_Updated;
            session.StatusUpdated -= session_StatusUpdated;
            if (session.SessionDal != null)
                session.SessionDal.DataSyncEnded -= SessionDal_DataSyncEnded;
        }

        private void SessionDal_DataSyncEnded(object sender, DataSyncEndedEventArgs e)
        {
            // The sender is cast to ISessionDal, and the session it belongs to is saved.
            SaveSession(((ISessionDal)sender).Session);
        }

        private void session_Updated(object sender, EventArgs e)
        {
            SaveSession((Model.Session)sender);
        }

        private void session_StatusUpdated(object sender, StatusChangedEventArgs e)
        {
            SaveSession((Model.Session)sender);
        }

        /// <summary>
        /// The session stored last was still in use when the app stopped: it was not logged off.
        /// </summary>
        public bool LastSessionCrashed
        {
            get
            {
                var last = SessionInfoList == null || SessionInfoList.InfoItems == null ? null : SessionInfoList.InfoItems.LastOrDefault();
                return last != null && last.IsCrashed;
            }
        }

        /// <summary>
        /// The stored session that was still in use when the app stopped (the last such one in
        /// the index); null when there is none or it is not loaded.
        /// </summary>
        public Model.Session CrashedSession
        {
            get
            {
                if (SessionInfoList == null || SessionInfoList.InfoItems == null)
                    return null;
                var info = SessionInfoList.InfoItems.FindLast(i => i.IsCrashed);
                return info == null ? null : info.Session;
            }
        }

        /// <summary>
        /// A stored session whose log off was begun but has not succeeded yet.
        /// </summary>
        public bool HasUnfinishedSession
        {
            get { return SessionInfoList != null && SessionInfoList.InfoItems != null && SessionInfoList.InfoItems.Any(i => i.IsUnfinished); }
        }

        private static string SessionDataFilename = null;
        private static string SessionDalDataFilename = null;
        private string IndexFilename;

        /// <summary>
        /// Each session's files lie in a folder of its own, named by its key.
        /// </summary>
        internal string SessionDataPath(SessionInfo info)
        {
            // Needs LocalDataPath and the entry's SessionKey; a fresh entry gets its key from
            // info.Update inside DoSaveSession before the folder is used.
            return Path.Combine(m_localDataPath, info.SessionKey);
        }

        /// <summary>
        /// The index entry of the session; a session saved for the first time gets one.
        /// </summary>
        private SessionInfo GetSessionInfo(Model.Session session)
        {
            lock (m_indexLock)
            {
                // When Load has not run, the index starts empty on the first save.
                if (m_sessionInfoList == null)
                    m_sessionInfoList = new SessionInfoIndex { InfoItems = new List<SessionInfo>() };
                // Entries are matched by the session object they hold, not by its key.
                var info = m_sessionInfoList.InfoItems.Find(i => i.Session == session);
                if (info == null)
                {
                    info = new SessionInfo { Session = session };
                    m_sessionInfoList.InfoItems.Add(info);
                }
                return info;
            }
        }

        #region Session saving

        public void SaveSession(Model.Session session)
        {
            try
            {
                // A session without a key is logged as a warning and is not saved.
                TryToValidatedSession(session);
            }
            catch (InvalidOperationException ex)
            {
                Logger.Warn(LogSource, ex.Message);
                return;
            }

            var info = GetSessionInfo(session);
            // Hooked once per entry. LogOff and RemoveSession clear the flag, and it is not kept
            // in the index.
            if (!info.EventsHookedUp)
            {
                HookupEvents(session);
                info.EventsHookedUp = true;
            }

            // Features may be null, which selects the worker path.
            if (Device.Features != null && Device.Features.Contains(Feature.OptimizedSessionSaving))
            {
                m_sessionSaver.QueueSave(session);
                return;
            }

            lock (_lastMissedSaveSessionArgLock)
            {
                // While the worker is busy, the waiting request is replaced rather than queued;
                // the completion handler starts whichever request is left.
                if (_saveSessionWorker.IsBusy)
                    _lastMissedSaveSessionArg = new SaveSessionArgs(session) { Manager = this };
                else
                    _saveSessionWorker.RunWorkerAsync(new SaveSessionArgs(session) { Manager = this });
            }
        }

        private SessionSaver m_sessionSaver;

        #region Nested types

        private class SessionSaver
        {
            /// <summary>
            /// Milliseconds from the first queued request of a batch to its write.
            /// </summary>
            private const long SaveDelay = 500;
            private const string LogSource = "SessionSaver";

            readonly object _syncRoot;
            private Thread _thread;
            private Stopwatch _stopwatch;
            /// <summary>
            /// Stopwatch time of the next write, or null when nothing is queued.
            /// </summary>
            private long? _nextSave;
            /// <summary>
            /// Wakes the thread when a request arrives or ForceSave brings the write forward.
            /// </summary>
            private AutoResetEvent _event;
            /// <summary>
            /// Events of ForceSave callers waiting for a write to finish.
            /// </summary>
            readonly List<AutoResetEvent> _saveCompleteQueue;
            readonly SessionManager _sessionManager;
            /// <summary>
            /// The sessions waiting for the next save, and whether a batch is being written now.
            /// </summary>
            private HashSet<Model.Session> _queue;
            private bool _writing;

            public SessionSaver(SessionManager sessionManager)
            {
                _syncRoot = new object();
                _saveCompleteQueue = new List<AutoResetEvent>();
                _sessionManager = sessionManager;
                _queue = new HashSet<Model.Session>();
                _stopwatch = Stopwatch.StartNew();
                _event = new AutoResetEvent(false);
            }

            #region Properties

            /// <summary>
            /// Number of batches written so far.
            /// </summary>
            public int SaveCount { private set; get; }

            #endregion

            #region Public accessable implementation

            /// <summary>
            /// Only the first request of a batch sets the deadline, so later ones don't push it
            /// back: requests at 0 ms and 400 ms are both written at 500 ms. The queue is a set, so
            /// a session queued twice is written once.
            /// </summary>
            public void QueueSave(Model.Session session)
            {
                lock (_syncRoot)
                {
                    _queue.Add(session);
                    if (_nextSave == null)
                        _nextSave = _stopwatch.ElapsedMilliseconds + SaveDelay;
                    // Started on the first request, then kept for the life of the process as a
                    // background thread, which does not keep the process alive.
                    if (_thread == null)
                    {
                        _thread = new Thread(ThreadProc) { IsBackground = true, Name = LogSource };
                        _thread.Start();
                    }
                }
                // Set outside the lock; the thread recomputes its wait whether or not it was
                // asleep.
                _event.Set();
            }

            /// <summary>
            /// Blocks until the pending batch, or the batch being written, is on disk; returns at
            /// once when neither exists.
            /// </summary>
            public void ForceSave()
            {
                var done = new AutoResetEvent(false);
                lock (_syncRoot)
                {
                    if (_nextSave == null && !_writing)
                        return;
                    // Moving the deadline to now makes the thread write on its next pass instead
                    // of after the delay.
                    if (_nextSave != null)
                        _nextSave = _stopwatch.ElapsedMilliseconds;
                    _saveCompleteQueue.Add(done);
                }
                _event.Set();
                done.WaitOne();
            }

            #endregion

            #region Thread method

            private void ThreadProc()
            {
                while (true)
                {
                    HashSet<Model.Session> batch = null;
                    int wait;
                    lock (_syncRoot)
                    {
                        var now = _stopwatch.ElapsedMilliseconds;
                        // Timeout.Infinite when nothing is queued, and 0 once the deadline has
                        // passed. Example: deadline 1500 and now 1200 give a 300 ms wait.
                        wait = _nextSave == null ? Timeout.Infinite : (int)Math.Max(0, _nextSave.Value - now);
                        if (wait == 0)
                        {
                            // The batch is swapped out under the lock and written outside it, so
                            // QueueSave can fill a fresh set in the meantime.
                            batch = _queue;
                            _queue = new HashSet<Model.Session>();
                            _nextSave = null;
                            _writing = true;
                        }
                    }

                    if (batch == null)
                    {
                        // Wakes on the event or when the wait runs out, then loops to recompute
                        // the wait.
                        _event.WaitOne(wait);
                        continue;
                    }

                    SaveSessions(batch);
                    lock (_syncRoot)
                    {
                        _writing = false;
                        SaveCount++;
                        // Callers that asked while this batch was written wait for the next
                        // one when more was queued meanwhile.
                        if (_nextSave == null)
                        {
                            _saveCompleteQueue.ForEach(e => e.Set());
                            _saveCompleteQueue.Clear();
                        }
                    }
                }
            }

            #endregion

            private void SaveSessions(HashSet<Model.Session> queue)
            {
                // An error saving one session is logged, and the others are still written.
                foreach (var session in queue)
                {
                    try
                    {
                        _sessionManager.DoSaveSession(session);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogSource, ex);
                    }
                }
            }
        }

        #endregion

        #region BackgroundWorker

        /// <summary>
        /// Static: one worker for all managers, created in the first constructor.
        /// </summary>
        private static BackgroundWorker _saveSessionWorker;

        private class SaveSessionArgs
        {
            #region Constructors

            public SaveSessionArgs(Model.Session session)
            {
                Session = session;
            }

            #endregion

            public Model.Session Session { get; private set; }

            /// <summary>
            /// The worker is shared: each request names the manager whose folder it is saved in.
            /// </summary>
            public SessionManager Manager { get; set; }
        }

        /// <summary>
        /// The single request that arrived while the worker was busy.
        /// </summary>
        private static SaveSessionArgs _lastMissedSaveSessionArg;
        private static object _lastMissedSaveSessionArgLock;

        /// <summary>
        /// Runs after each worker save: it logs any error from that save and starts the waiting
        /// request, if there is one.
        /// </summary>
        private static void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                Logger.Error(LogSource, e.Error);

            lock (_lastMissedSaveSessionArgLock)
            {
                if (_lastMissedSaveSessionArg != null && !_saveSessionWorker.IsBusy)
                {
                    _saveSessionWorker.RunWorkerAsync(_lastMissedSaveSessionArg);
                    _lastMissedSaveSessionArg = null;
                }
            }
        }

        private void DoSaveSession(object sender, DoWorkEventArgs e)
        {
            var args = (SaveSessionArgs)e.Argument;
            args.Manager.DoSaveSession(args.Session);
        }

        private static void TryToValidatedSession(Model.Session session)
        {
            // A null or empty key leaves no folder name to save under.
            if (string.IsNullOrEmpty(session.Key))
                throw new InvalidOperationException("A session without a key cannot be saved.");
        }

        /// <summary>
        /// The session and its DAL go to their own files in the session's folder, each written
        /// to a temporary file first, so a stop in the middle leaves the last save whole; then
        /// the index is written.
        /// </summary>
        private void DoSaveSession(Model.Session session)
        {
            // Checked again because LogOff and FlushPendingSave call this directly.
            TryToValidatedSession(session);
            var info = GetSessionInfo(session);
            // Locking on the session object keeps two saves of the same session from writing its
            // files at once.
            lock (session)
            {
                // A session that logged on again under a new key leaves its old folder.
                if (info.SessionKey != null && info.SessionKey != session.Key && Directory.Exists(SessionDataPath(info)))
                    Directory.Delete(SessionDataPath(info), true);
                // Must follow the old-folder check, since it replaces info.SessionKey, which names
                // the folder. Example: an entry saved under K1 whose session is now keyed K2 has
                // folder K1 removed; folder K2 is then created.
                info.Update();
                var path = SessionDataPath(info);
                Directory.CreateDirectory(path);
                // Removes .tmp files left by a write that stopped before its rename.
                TidyUpSessionDataFolder(path);
                WriteFile(Path.Combine(path, SessionDataFilename), session);
                WriteFile(Path.Combine(path, SessionDalDataFilename), session.SessionDal);
            }
            // Runs outside the session lock; SaveIndex takes the index lock.
            SaveIndex();
        }

        private static void WriteFile(string filename, object data)
        {
            // Serializes into the .tmp file first. The old file is deleted only after that
            // succeeds, and the new file then takes its name.
            using (var stream = File.Create(filename + ".tmp"))
                new BinaryFormatter().Serialize(stream, data);
            if (File.Exists(filename))
                File.Delete(filename);
            File.Move(filename + ".tmp", filename);
        }

        private static object ReadFile(string filename)
        {
            using (var stream = File.OpenRead(filename))
                return new BinaryFormatter().Deserialize(stream);
        }

        private void TidyUpSessionDataFolder(String path)
        {
            foreach (var file in Directory.GetFiles(path, "*.tmp"))
                File.Delete(file);
        }

        #endregion

        #endregion

        #region Session removing

        /// <summary>
        /// Needs the index to be loaded or created, since the list is used without a null check.
        /// The entry leaves the index and the session stops triggering saves. Its folder is then
        /// deleted, the index is rewritten and SessionRemoved is raised.
        /// </summary>
        public void RemoveSession(SessionInfo info)
        {
            lock (m_indexLock)
                m_sessionInfoList.InfoItems.Remove(info);
            if (info.Session != null && info.EventsHookedUp)
            {
                UnHookEvents(info.Session);
                info.EventsHookedUp = false;
            }
            var path = SessionDataPath(info);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            SaveIndex();

            var handler = SessionRemoved;
            if (handler != null)
                handler(this, new SessionEventArgs(info));
        }

        #region Event

        public event EventHandler<SessionEventArgs> SessionRemoved;

        #endregion

        #endregion

        #region Session Index

        private void SaveIndex()
        {
            lock (m_indexLock)
            {
                // Creates LocalDataPath when it is missing, so the first save works on a fresh
                // device.
                Directory.CreateDirectory(m_localDataPath);
                var filename = Path.Combine(m_localDataPath, IndexFilename);
                using (var stream = File.Create(filename + ".tmp"))
                    new XmlSerializer(typeof(SessionInfoIndex)).Serialize(stream, m_sessionInfoList);
                if (File.Exists(filename))
                    File.Delete(filename);
                File.Move(filename + ".tmp", filename);
            }
        }

        public void Load()
        {
            Load(false);
        }

        /// <summary>
        /// removeExpiredHistory controls whether old sessions are dropped during the load.
        /// The index and its sessions are read once; after that the sessions in memory are the
        /// ones in use.
        /// </summary>
        public void Load(bool removeExpiredHistory)
        {
            lock (m_indexLock)
            {
                // Only the first call reads the disk; later calls keep the sessions already in
                // memory.
                if (m_sessionInfoList == null)
                {
                    var filename = Path.Combine(m_localDataPath, IndexFilename);
                    var index = new SessionInfoIndex { InfoItems = new List<SessionInfo>() };
                    if (File.Exists(filename))
                        using (var stream = File.OpenRead(filename))
                            index = (SessionInfoIndex)new XmlSerializer(typeof(SessionInfoIndex)).Deserialize(stream);
                    // An index file without entries gives an empty list rather than null.
                    index.InfoItems = index.InfoItems ?? new List<SessionInfo>();
                    foreach (var info in index.InfoItems)
                        LoadSession(info);
                    // Published only after every session has been read, still under the lock.
                    m_sessionInfoList = index;
                }
            }

            if (removeExpiredHistory)
            {
                // The cutoff is seven days before now: at noon on day 10 it is noon on day 3, so a
                // session logged off on day 2 is removed.
                var expired = DateTime.Now.AddDays(-DaysOfHistory);
                // ToList copies the entries because RemoveSession takes them out of the list.
                // Crashed, unfinished and unreadable sessions are kept.
                foreach (var info in m_sessionInfoList.InfoItems.ToList())
                    if (info.Session != null && !info.IsCrashed && !info.IsUnfinished && info.Session.LogOffTime < expired)
                        RemoveSession(info);
            }
        }

        /// <summary>
        /// A finished session is kept this many days after its log off.
        /// </summary>
        private const int DaysOfHistory = 7;

        /// <summary>
        /// Reads the session and its DAL back from the session's folder and joins them; a session
        /// whose files cannot be read stays without one.
        /// </summary>
        private void LoadSession(SessionInfo info)
        {
            try
            {
                var path = SessionDataPath(info);
                var session = (Model.Session)ReadFile(Path.Combine(path, SessionDataFilename));
                var dal = (ISessionDal)ReadFile(Path.Combine(path, SessionDalDataFilename));
                // The session and its DAL are stored in separate files, so the links between them
                // are restored here in both directions.
                session.SessionDal = dal;
                dal.Session = session;
                info.Session = session;
            }
            catch (Exception ex)
            {
                // Logged, and Load goes on with the next entry.
                Logger.Error(LogSource, ex);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Loads first, so sessions that are stored on disk but not yet read are removed too; every
        /// entry and folder goes.
        /// </summary>
        public void ClearAll()
        {
            Load();
            foreach (var info in m_sessionInfoList.InfoItems.ToList())
                RemoveSession(info);
        }

        /// <summary>
        /// A session that is not in the index is left alone. Events are unhooked first, so the
        /// final state is written once on the calling thread and later changes are not saved.
        /// </summary>
        public void LogOff(Model.Session session)
        {
            var info = m_sessionInfoList == null ? null : m_sessionInfoList.InfoItems.Find(i => i.Session == session);
            if (info == null)
                return;
            if (info.EventsHookedUp)
            {
                UnHookEvents(session);
                info.EventsHookedUp = false;
            }
            DoSaveSession(session);
        }

        /// <summary>
        /// Waits for the batching thread's pending write and then for the worker. It then saves, on
        /// this thread, the request that was waiting for the worker. That request is taken before
        /// the wait, so the completion handler cannot start it as well.
        /// </summary>
        public void FlushPendingSave()
        {
            m_sessionSaver.ForceSave();

            SaveSessionArgs missed;
            lock (_lastMissedSaveSessionArgLock)
            {
                missed = _lastMissedSaveSessionArg;
                _lastMissedSaveSessionArg = null;
            }
            // Polls every 10 ms until the worker's current save ends.
            while (_saveSessionWorker.IsBusy)
                Thread.Sleep(10);
            if (missed != null)
                missed.Manager.DoSaveSession(missed.Session);
        }
    }
}
