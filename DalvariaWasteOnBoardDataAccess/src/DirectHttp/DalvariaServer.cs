/*
 * Posts a batch's request XML to the server and returns the server's XML answer as an
 * XPathDocument. Send takes a per-instance lock and first uploads the file of each job attachment
 * in the batch to the image manager address. It then posts the request itself. Both steps go
 * through Post, which applies one timeout value to connecting, reading and writing. Url must be
 * set before Send, since both target addresses are derived from it. The constructor raises the
 * process-wide HTTP connection limit, so the change reaches more than this server's requests.
 */
#region Usings

using System;
using System.Net;
using System.Xml.XPath;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp
{
    [Serializable]
    internal class DalvariaServer
    {
        #region Fields

        private static readonly string LogSource = null;

        /// <summary>
        /// Serializes Send, so each server object runs one upload-and-request exchange at a time.
        /// </summary>
        private object m_connLock;

        private string m_serverUrl;
        private string m_serverUrlImageMgr;
        private int m_requestTimeout;
        private int m_maxAttachmentFileSize;

        #endregion

        #region Constructors

        public DalvariaServer()
        {
            m_connLock = new object();
            // A global setting: it raises the concurrent connections per host for every
            // ServicePoint created afterwards, whoever uses it.
            ServicePointManager.DefaultConnectionLimit = 120;
            // 480 * 1000 = 480000 ms, eight minutes; RequestTimeout can replace it.
            m_requestTimeout = 480 * 1000; //ms
        }

        #endregion

        #region Properties

        public string Url
        {
            set
            {
                // Plain concatenation, so the value needs its trailing separator: a base of X/
                // gives X/Request.aspx and X/Images/Requests.aspx.
                m_serverUrl = value + @"Request.aspx";
                m_serverUrlImageMgr = value + @"Images/Requests.aspx";
            }
        }

        public string ServerUrlImageMgr
        {
            get { return m_serverUrlImageMgr; }
        }

        public int RequestTimeout
        {
            set { m_requestTimeout = value; }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Posts the request XML to the server and reads its XML answer; one exchange at a time.
        /// The files of the batch's attachments go first.
        /// </summary>
        public XPathDocument Send(string requestXml, List<Message> batch)
        {
            lock (m_connLock)
            {
                UploadFileToImageManager(batch);
                // An upload that throws leaves Send before the request is posted. The XML is sent
                // as UTF-8 bytes to match the declared charset, and the answer is parsed in full
                // before the response is disposed.
                using (var resp = Post(m_serverUrl, "text/xml; charset=utf-8", System.Text.Encoding.UTF8.GetBytes(requestXml)))
                using (var stream = resp.GetResponseStream())
                    return new XPathDocument(stream);
            }
        }

        /// <summary>
        /// Sets ContentLength before the body is written whole, then blocks for the answer; the
        /// caller owns the returned WebResponse and must close it.
        /// </summary>
        private WebResponse Post(string url, string contentType, byte[] body)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = contentType;
            // Timeout covers getting the request stream and the response; ReadWriteTimeout covers
            // each read and write on those streams.
            req.Timeout = m_requestTimeout;
            req.ReadWriteTimeout = m_requestTimeout;
            req.ContentLength = body.Length;
            using (var stream = req.GetRequestStream())
                stream.Write(body, 0, body.Length);
            return req.GetResponse();
        }

        private void AttachQueryString(HttpWebRequest req, string query)
        {
        }

        #endregion

        #region Attachments sending

        public int MaxAttachmentFileSize
        {
            set { m_maxAttachmentFileSize = value; }
        }

        private void UploadFileToImageManager(List<Message> messages)
        {
            // Only attachment messages whose file exists are uploaded; the rest are passed over
            // without error. Each file is read whole into memory and posted as raw bytes. The
            // query values are escaped, and a null session key or job number is sent empty. Each
            // response is closed at once and its content is not read.
            foreach (var attachment in messages.OfType<JobAttachmentMessage>().Where(a => System.IO.File.Exists(a.FilePath)))
                Post(m_serverUrlImageMgr + "?session=" + Uri.EscapeDataString(attachment.SessionKey ?? "") + "&job=" + Uri.EscapeDataString(attachment.JobNumber ?? "")
                    + "&file=" + Uri.EscapeDataString(attachment.ShortFileName), "application/octet-stream", System.IO.File.ReadAllBytes(attachment.FilePath)).Close();
        }

        #endregion

        #region Fleet management

        public void RefreshFleetInfo(Model.Session session)
        {
        }

        #endregion
    }
}
