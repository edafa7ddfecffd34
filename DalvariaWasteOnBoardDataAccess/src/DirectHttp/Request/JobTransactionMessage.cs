/*
 * A serializable request message for one job. It holds the session and the job it belongs to, the
 * job number, and a list of other Message objects. Session and Job can be set only from inside the
 * assembly.
 */
using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request {
    [Serializable]
    internal class JobTransactionMessage: Message {
        string m_jobNumber;
        private readonly List<Message> m_messages;
        public Session Session { internal set; get; }
        public Model.Job Job {
            internal set; get;
        }
        public String JobNumber { private set; get; }

        private void GenerateSubMessages() {

        }
        private void GenerateBinTrackingMessages(Model.Bulk.BulkJob job) {
            
        }

        private void GenerateDeliveryRemovalModeBinTrackingMessages(BulkJob job) {
            
        }

        private void GenerateHybridModeBinTrackingMessages(BulkJob job) {
            
        }

        /// <summary>
        /// Runs the base class's success handling before anything else when the send succeeds.
        /// </summary>
        internal override void OnSendSucceed() {
            base.OnSendSucceed();

        }
        private static readonly System.String LogSource = null;
    }
}
