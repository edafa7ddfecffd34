/*
 * Request with the ADDJOB process name, built from the session key and a job.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class AddJobMessage : Message
    {
        private string m_jobNumber;

        public AddJobMessage(string sessionKey, Model.Job job)
            : base(sessionKey, "ADDJOB")
        {
            // job must not be null; a job without a scheduled start gets DateTime.MaxValue, the
            // latest possible preferred send time.
            PreferredSendTime = job.ScheduledStartTime ?? DateTime.MaxValue;
        }

        [System.Xml.Serialization.XmlIgnore]
        public Model.Job Job { get; internal set; }

        public string JobNumber
        {
            get { return m_jobNumber; }
            private set { m_jobNumber = value; }
        }

        internal override void OnBeforeSend()
        {
        }

        internal override void OnSendFailed(Exception error)
        {
        }
    }
}
