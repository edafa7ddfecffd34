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

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess
{
    public partial class SessionManager
    {
        #region Constructors

        /// <summary>
        /// Private constructor. Use Instance.
        /// </summary>
        private SessionManager()
        {
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Lazily created without a lock. Two threads reading it first at the same time could each
        /// create an instance.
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

        /// <summary>
        /// Folder for session data and the index.
        /// </summary>
        private string m_localDataPath;
        private static SessionManager s_singltonInstance = null;
        private static string LogSource;

        #endregion

        #region Properties

        public string LocalDataPath
        {
            set { m_localDataPath = value; }
        }

        /// <summary>
        /// May be null until the index has been loaded.
        /// </summary>
        public SessionInfoIndex SessionInfoList
        {
            get { return m_sessionInfoList; }
        }

        private SessionInfoIndex m_sessionInfoList;

        #endregion

        #region Implementation

        /// <summary>
        /// Subscribes to the session's events. UnHookEvents undoes it.
        /// </summary>
        private void HookupEvents(Model.Session session)
        {
        }

        private void UnHookEvents(Model.Session session)
        {
        }

        /// <summary>
        /// Handles the end of a data sync.
        /// </summary>
        private void SessionDal_DataSyncEnded(object sender, DataSyncEndedEventArgs e)
        {
        }

        private void session_Updated(object sender, EventArgs e)
        {
        }

        private void session_StatusUpdated(object sender, StatusChangedEventArgs e)
        {
        }

        /// <summary>
        /// Always false here.
        /// </summary>
        public bool LastSessionCrashed
        {
            get { return false; }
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
        /// Always false here.
        /// </summary>
        public bool HasUnfinishedSession
        {
            get { return false; }
        }

        private static string SessionDataFilename = null;
        private static string SessionDalDataFilename = null;
        private string IndexFilename;

        #region Session saving

        /// <summary>
        /// Saves the session.
        /// </summary>
        public void SaveSession(Model.Session session)
        {
        }

        private SessionSaver m_sessionSaver;

        #region Nested types

        /// <summary>
        /// Saves sessions on a background thread. Requests that arrive close together are batched
        /// by waiting SaveDelay ms after the request.
        /// </summary>
        private class SessionSaver
        {
            /// <summary>
            /// 500 ms delay between a save request and the write. Later requests within that window
            /// are folded into the same save.
            /// </summary>
            private const long SaveDelay = 500;
            private const string LogSource = "SessionSaver";

            /// <summary>
            /// Guards the thread, timer, pending deadline and completion queue.
            /// </summary>
            readonly object _syncRoot;
            private Thread _thread;
            private Stopwatch _stopwatch;
            /// <summary>
            /// Stopwatch time at which the next save is due, in ms. Null means no save is pending.
            /// </summary>
            private long? _nextSave;
            private AutoResetEvent _event;
            /// <summary>
            /// Events that ForceSave callers wait on. Each is signalled once the pending save has
            /// been written.
            /// </summary>
            readonly List<AutoResetEvent> _saveCompleteQueue;
            readonly SessionManager _sessionManager;

            public SessionSaver(SessionManager sessionManager)
            {
                _syncRoot = new object();
                _saveCompleteQueue = new List<AutoResetEvent>();
                _sessionManager = sessionManager;
            }

            #region Properties

            /// <summary>
            /// Number of saves done. Only the saver sets it.
            /// </summary>
            public int SaveCount { private set; get; }

            #endregion

            #region Public accessable implementation

            /// <summary>
            /// Adds the session to the next batch.
            /// </summary>
            public void QueueSave(Model.Session session)
            {
            }

            /// <summary>
            /// Writes pending saves without waiting for the delay.
            /// </summary>
            public void ForceSave()
            {
            }

            #endregion

            #region Thread method

            /// <summary>
            /// Background loop that waits for the delay and then writes the batch.
            /// </summary>
            private void ThreadProc()
            {
            }

            #endregion

            /// <summary>
            /// A HashSet, so a session queued several times is written only once.
            /// </summary>
            private void SaveSessions(HashSet<Model.Session> queue)
            {
            }
        }

        #endregion

        #region BackgroundWorker

        /// <summary>
        /// Shared by every instance.
        /// </summary>
        private static BackgroundWorker _saveSessionWorker;

        private class SaveSessionArgs
        {
            #region Constructors

            public SaveSessionArgs(Model.Session session)
            {
            }

            #endregion
        }

        /// <summary>
        /// Remembers the last save request that came in while the worker was busy, so it can run
        /// after the current one.
        /// </summary>
        private static SaveSessionArgs _lastMissedSaveSessionArg;
        /// <summary>
        /// Guards _lastMissedSaveSessionArg between the caller and the completion handler.
        /// </summary>
        private static object _lastMissedSaveSessionArgLock;

        /// <summary>
        /// Runs when the worker finishes.
        /// </summary>
        private static void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void DoSaveSession(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Checks the session before it is saved.
        /// </summary>
        private static void TryToValidatedSession(Model.Session session)
        {
        }

        private void DoSaveSession(Model.Session session)
        {
        }

        /// <summary>
        /// Cleans up the session data folder at path.
        /// </summary>
        private void TidyUpSessionDataFolder(String path)
        {
        }

        #endregion

        #endregion

        #region Session removing

        /// <summary>
        /// Removes the session described by info. SessionRemoved is raised for it.
        /// </summary>
        public void RemoveSession(SessionInfo info)
        {
        }

        #region Event

        public event EventHandler<SessionEventArgs> SessionRemoved;

        #endregion

        #endregion

        #region Session Index

        /// <summary>
        /// Writes SessionInfoList to IndexFilename.
        /// </summary>
        private void SaveIndex()
        {
        }

        public void Load()
        {
        }

        /// <summary>
        /// removeExpiredHistory controls whether old sessions are dropped during the load.
        /// </summary>
        public void Load(bool removeExpiredHistory)
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// Removes all stored sessions.
        /// </summary>
        public void ClearAll()
        {
        }

        /// <summary>
        /// Logs the session off.
        /// </summary>
        public void LogOff(Model.Session session)
        {
        }

        /// <summary>
        /// Waits for any save still pending.
        /// </summary>
        public void FlushPendingSave()
        {
        }
    }
}
