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

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp {
    [Serializable]
    public partial class SessionDal : ISessionDal, IDisposable {
        /// <summary>
        /// Not marked NonSerialized, so it is written out along with the session data layer.
        /// </summary>
        private DalvariaServer m_server;
        [NonSerialized]
        private XPathDocument m_xmlDoc;

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, so
        /// subscribers are not serialized with the object.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler<StatusReportArgs> StatusReport;
        [field: NonSerialized]
        public event System.EventHandler<JobRemoteUpdateRequestedEventArgs> JobRemoteUpdateRequested;
        [field: NonSerialized]
        public event System.EventHandler<DataSyncStartedEventArgs> DataSyncStarted;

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

        // automatic sending timer
        [NonSerialized] private System.Threading.Timer m_timer;
        /// <summary>
        /// The timer itself is NonSerialized, but its intervals and burst flag survive
        /// serialization, so a restored instance can start it again with the same timing.
        /// </summary>
        private System.Int32 m_interval;
        private System.Int32 m_intervalInBurstMode;
        private System.Boolean m_burstModeEnabled;

        /// <summary>
        /// Also NonSerialized, so it is null after deserialization until reassigned, the same as
        /// the buffer lock.
        /// </summary>
        [NonSerialized]
        private Object m_flushAndWaitLock;
        private System.Boolean m_isDisposed;

        /// <summary>
        /// An upper limit on request size, declared for sending to the server.
        /// </summary>
        private const int ServerMaxRequestLength = 30000;

        public System.String ServerUrl { get; set; }
        public System.Int32 RequestTimeout { get; set; }

        private static readonly System.String LogSource = null;
    }
}
