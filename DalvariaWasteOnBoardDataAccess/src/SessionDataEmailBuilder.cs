using Dalvaria.WasteOnBoard.Model.Attachment;
using ZipArchive = ICSharpCode.SharpZipLib.Zip.ZipOutputStream;
using ZipEntry = ICSharpCode.SharpZipLib.Zip.ZipEntry;


namespace Dalvaria.WasteOnBoard.DataAccess {
    /// <summary>
    /// This class handles the building of the data email
    /// </summary>
    public class SessionDataEmailBuilder {
        /// <summary>
        /// Set once in the constructor and never reassigned, so the session info is never null for
        /// the life of the builder.
        /// </summary>
        private SessionInfo m_sessionInfo;
        private System.String m_content;
        private System.Collections.Generic.List<EmailAttachment> m_attachments;

        /// <summary>
        /// The EmailAttachment object
        /// </summary>
        public class EmailAttachment {
             public System.Byte[] Data { get; set; }
             public System.String MimeType { get; set; }
             public System.String Filename { get; set; }

            /// <summary>
            /// Construct an EmailAttachment.
            /// </summary>
            /// <param name="data">The attachment data.</param>
            /// <param name="mineType">The mime type of the attachment.</param>
            /// <param name="filename">The file name of the attachment.</param>
            public EmailAttachment(System.Byte[] data, System.String mineType, System.String filename) {
                this.Data = data;
                this.MimeType = mineType;
                this.Filename = filename;
            }
        }

        /// <summary>
        /// Construct a SessionDataEmailBuilder.
        /// </summary>
        /// <param name="sessionInfo">The session info.</param>
        public SessionDataEmailBuilder (SessionInfo sessionInfo) {
            // Rejects a null session up front so that no later read of SessionInfo has to check
            // for it.
            if (sessionInfo == null) {
                throw new System.ArgumentNullException("sessionInfo");
            }

            // Content starts as an empty string rather than null, so callers can append to it or
            // read it without a null check.
            this.m_content = "";
            // The list always exists, even with no attachments, so callers can enumerate or add
            // without checking for null.
            this.m_attachments = new System.Collections.Generic.List<EmailAttachment>();

            this.m_sessionInfo = sessionInfo;
        }

        /// <summary>
        /// Access the session info.
        /// </summary>
        public SessionInfo SessionInfo {
            get {
                return this.m_sessionInfo;
            }
        }

        /// <summary>
        /// Access the content for this email build.
        /// </summary>
        public System.String Content {
            get {
                return this.m_content;
            }
        }

        /// <summary>
        /// Access the attachment for this email build.
        /// </summary>
        public System.Collections.Generic.List<EmailAttachment> Attachments {
            // Returns the live list, not a copy, so anything a caller adds or removes changes what
            // this builder holds.
            get {
                return this.m_attachments;
            }
        }

        /// <summary>
        /// The mail tells the session's index entry; one zip file holds the session's stored files
        /// and the pictures taken on its jobs.
        /// </summary>
        public void Build() {
            var info = this.m_sessionInfo;
            this.m_content = System.String.Format(
                "Session: {0}\nRoute: {1}\nStatus: {2}\nServer: {3} ({4})\nUnsent messages: {5}\nArchived messages: {6}\n",
                info.SessionKey, info.RouteNumber, info.Status, info.ServerUrl, info.DalType, info.UnsentMessageCount, info.ArchiveMessageCount);

            var folder = SessionManager.Instance.SessionDataPath(info);
            var files = new System.Collections.Generic.List<System.String>();
            if (System.IO.Directory.Exists(folder))
                files.AddRange(System.IO.Directory.GetFiles(folder));
            if (info.Session != null)
                foreach (var job in info.Session.Jobs)
                    foreach (Picture picture in job.Pictures ?? new System.Collections.Generic.List<Picture>())
                        if (System.IO.File.Exists(picture.LocalFilename))
                            files.Add(picture.LocalFilename);

            var data = new System.IO.MemoryStream();
            using (var zip = new ZipArchive(data)) {
                foreach (var file in files) {
                    zip.PutNextEntry(new ZipEntry(System.IO.Path.GetFileName(file)));
                    var bytes = System.IO.File.ReadAllBytes(file);
                    zip.Write(bytes, 0, bytes.Length);
                }
            }
            this.m_attachments.Add(new EmailAttachment(data.ToArray(), "application/zip", info.SessionKey + ".zip"));
        }
    }
}
