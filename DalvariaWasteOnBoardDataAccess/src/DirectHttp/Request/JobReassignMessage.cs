/*
 * Request to move a job to another truck. It holds the job number, the target truck's number and
 * MDT id, and a CancelOnFailure flag. From the job, the constructor takes the scheduled start as
 * PreferredSendTime.
 */
using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class JobReassignMessage : Message
    {
        private string m_jobNumber;
        private string m_toTruckNum;
        private string m_toMdtId;
        private bool m_cancelOnFailure;

        public JobReassignMessage()
        {
        }

        /// <summary>
        /// Calls no Message constructor with arguments, so the session key and process name stay
        /// null, as with the parameterless one. job must not be null.
        /// </summary>
        public JobReassignMessage(Session session, Job job, Truck toTruck, bool cancelOnFailure)
        {
            PreferredSendTime = job.ScheduledStartTime ?? DateTime.MaxValue;
        }

        /// <summary>
        /// Left out of XML serialization, unlike the three read-only values below.
        /// </summary>
        [XmlIgnore]
        public Job Job { get; internal set; }

        public string JobNumber
        {
            get { return m_jobNumber; }
            private set { m_jobNumber = value; }
        }

        public string ToTruckNum
        {
            get { return m_toTruckNum; }
            private set { m_toTruckNum = value; }
        }

        public string ToMdtId
        {
            get { return m_toMdtId; }
            private set { m_toMdtId = value; }
        }

        public bool CancelOnFailure
        {
            set { m_cancelOnFailure = value; }
        }

        #region Private/Internal Implementation

        #region Nested types

        #endregion

        #region SendNotification

        internal override void OnBeforeSend()
        {
        }

        internal override void OnSendFailed(Exception error)
        {
        }

        #endregion

        #region Logging

        private static string LogSource = null;

        #endregion

        #endregion
    }
}
