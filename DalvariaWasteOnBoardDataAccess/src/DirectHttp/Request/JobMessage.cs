/*
 * Job request whose PreferredSendTime follows the job's scheduled start. Job is kept out of XML
 * serialization, and JobNumber is read-only from outside.
 */
#region Usings

using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model;
using Job = Dalvaria.WasteOnBoard.Model.Job;
using System.Globalization;
using Dalvaria.WasteOnBoard.DataAccess.Xml;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class JobMessage : Message
    {
        #region Fields

        private static CultureInfo s_cultureInfo;

        private string m_jobNumber;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs only Message's parameterless constructor. It sets an Id, SentTime and an empty data
        /// dictionary, while the session key and process name stay null.
        /// </summary>
        public JobMessage()
        {
        }

        public JobMessage(Model.Session session, Job job)
            : this()
        {
            // job must not be null; without a scheduled start the time stays DateTime.MaxValue.
            PreferredSendTime = job.ScheduledStartTime ?? DateTime.MaxValue;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public Job Job { get; internal set; }

        public string JobNumber
        {
            get { return m_jobNumber; }
            private set { m_jobNumber = value; }
        }

        #endregion

        #region Private Implementation

        #region Nested types

        #endregion

        #region Convert Attachment Data

        private static string LogSource = null;

        internal override void OnBeforeSend()
        {
        }

        internal override void OnSendFailed(Exception error)
        {
        }

        #endregion

        #endregion
    }
}
