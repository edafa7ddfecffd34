/*
 * Base of every request queued for the server. Each holds a session key, a process name and a
 * name/value data dictionary, plus flags for sync, acknowledgement, GPS and separators, and a send
 * status. Subclasses fill the dictionary through UpdateData, which runs on each read of Data. They
 * react to sending through OnBeforeSend, OnSendFailed and OnSendSucceed, and to an acknowledgement
 * through OnGotAckFromServer. All instance state except the SessionDal reference is kept by binary
 * serialization.
 */
#region Usings

using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using Dalvaria.WasteOnBoard.DataAccess.Xml;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class Message
    {
        #region Fields

        [NonSerialized]
        private SessionDal m_sessionDal;

        private string m_id;
        /// <summary>
        /// Shared by all messages: ids run 1, 2, 3 and so on per process, as strings. The counter
        /// is static and not serialized, so it starts again at 1 in a new process, while loaded
        /// messages keep the ids they were saved with.
        /// </summary>
        private static object m_idLock = new object();
        private static int m_prevIdCount = 0;

        private string m_sessionKey;
        private string m_processName;
        private Dictionary<string, string> m_data;

        private bool m_isSync = false;
        private bool m_gotAck = false;
        private bool m_requireAckFromServer = false;
        private bool m_requireGPS = false;
        private bool m_isSeparator = false;
        /// <summary>
        /// volatile, so a status written on one thread is seen by others without a lock; it starts
        /// at Init.
        /// </summary>
        private volatile SendStatus m_status = SendStatus.Init;

        #endregion

        #region Constructors

        public Message()
        {
            // SentTime is the creation time until its internal setter changes it. The MaxValue
            // default for PreferredSendTime sorts after any real time.
            SentTime = DateTime.Now;
            PreferredSendTime = DateTime.MaxValue;
            m_data = new Dictionary<string, string>();
            lock (m_idLock)
                m_id = (++m_prevIdCount).ToString();
        }

        public Message(string sessionKey, string processName)
            : this()
        {
            m_sessionKey = sessionKey;
            m_processName = processName;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public SessionDal SessionDal
        {
            get { return m_sessionDal; }
            internal set { m_sessionDal = value; }
        }

        public string Id
        {
            get { return m_id; }
            internal set { m_id = value; }
        }

        public string SessionKey
        {
            get { return m_sessionKey; }
            protected set { m_sessionKey = value; }
        }

        public DateTime SentTime { internal set; get; }

        public DateTime PreferredSendTime { internal set; get; }

        public string ProcessName
        {
            get { return m_processName; }
            protected set { m_processName = value; }
        }

        public Dictionary<string, string> Data
        {
            // UpdateData runs on every read, so the dictionary reflects the subclass's current
            // values; the live dictionary is returned, not a copy.
            get
            {
                UpdateData();

                return m_data;
            }
        }

        public bool IsSync
        {
            get { return m_isSync; }
            internal set { m_isSync = value; }
        }

        public bool GotAck
        {
            get { return m_gotAck; }
            // Setting true calls OnGotAckFromServer each time, even when it was already true;
            // setting false calls nothing.
            internal set
            {
                m_gotAck = value;
                if (value)
                    OnGotAckFromServer();
            }
        }

        protected virtual void OnGotAckFromServer()
        {
        }

        public bool RequireAckFromServer
        {
            get { return m_requireAckFromServer; }
            protected set { m_requireAckFromServer = value; }
        }

        /// <summary>
        /// Overridden by subclasses to write their values into the data dictionary before Data
        /// returns it.
        /// </summary>
        protected virtual void UpdateData()
        {
        }

        public bool RequireGPS
        {
            get { return m_requireGPS; }
            protected set { m_requireGPS = value; }
        }

        public virtual void AppendDataFrom(Message other)
        {
        }

        public bool IsSeparator
        {
            get { return m_isSeparator; }
            internal set { m_isSeparator = value; }
        }

        internal enum SendStatus
        {
            Init,
            Sending,
            SendFailed,
            SendSucced
        }

        /// <summary>
        /// Write-only; the value goes straight into the volatile field.
        /// </summary>
        internal SendStatus Status
        {
            set { m_status = value; }
        }

        #endregion

        #region SendNotification

        internal virtual void OnBeforeSend()
        {
        }

        internal virtual void OnSendFailed(Exception error)
        {
        }

        internal virtual void OnSendSucceed()
        {
        }

        #endregion

        #region MesssagePriority

        /// <summary>
        /// The getter is private, so outside code can set the priority but only Message itself can
        /// read it back.
        /// </summary>
        public MessagePriority Priority { private get; set; }

        /// <summary>
        /// How soon the sender has to pass the message on; Normal unless set.
        /// </summary>
        public enum MessagePriority
        {
            Normal,
            Urgent
        }
        #endregion
    }
}
