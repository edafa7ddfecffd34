/*
 * Request with the ATTACH process name for one picture of a job. It keeps the picture's local path
 * rather than its bytes. DalvariaServer.Send reads the file at send time and uploads it under
 * ShortFileName, so a file that is gone by then is not sent.
 */
#region Usings

using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using Dalvaria.WasteOnBoard.Model.Attachment;
using System.Security.Cryptography;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class JobAttachmentMessage : Message
    {
        #region Static Field

        private static int _uniqueId = 0;

        #endregion

        #region Fields

        private int m_uniqueId;
        private string m_jobNumber;
        private string m_fileName;
        private string m_shortFilename;
        private string m_fileType;
        private string m_filePath;

        #endregion

        #region Constructors

        /// <summary>
        /// session must not be null, because its Key is read in the base call.
        /// </summary>
        public JobAttachmentMessage(Model.Session session, Model.Job job, Picture attachment)
            : base(session.Key, "ATTACH")
        {
            // job and attachment must not be null; a job without a scheduled start gives
            // DateTime.MaxValue.
            PreferredSendTime = job.ScheduledStartTime ?? DateTime.MaxValue;
            m_jobNumber = job.JobNumber;
            m_filePath = attachment.LocalFilename;
            // Keeps the last path segment only: a local path ending in pic.jpg gives pic.jpg. The
            // upload sends this as its file parameter.
            m_shortFilename = System.IO.Path.GetFileName(m_filePath);
        }

        #endregion

        #region Properties

        public string JobNumber
        {
            get { return m_jobNumber; }
            private set { m_jobNumber = value; }
        }

        public string FileName
        {
            set { m_fileName = value; }
        }

        public string ShortFileName
        {
            get { return m_shortFilename; }
        }

        public string FileType
        {
            set { m_fileType = value; }
        }

        public string FilePath
        {
            get { return m_filePath; }
        }

        #endregion
    }
}
