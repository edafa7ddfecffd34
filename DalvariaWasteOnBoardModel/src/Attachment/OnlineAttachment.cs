using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	/// <summary>
	/// representing a file that is available on the internet, the contents are not downloaded by default, so typically
	/// only the data values are read from xml, then the binary is downloaded and references to physical local path 
	/// is placed at the Path variable.  These attachments are immutable - the necessary save back is at the Attachment List
	/// 
	/// An attachment could be uploaded by the user, in this case, the source is set to FromTouch
	/// Otherwise, the attachment is fetched from remote.
	/// </summary>
	[Serializable]
	public class OnlineAttachment
    {
		/// <summary>
		/// Document Index
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private int m_index;
		/// <summary>
		/// The unique local path where the attachment is stored, for uploaded will probably be something like
		/// Source:Attachment:Uploaded:&lt;jobuid&gt;:timeinticks.&lt;filetype&gt;
		/// for Downloaded attachment:
		/// Source:Attachment:Downloaded:&lt;jobuid&gt;:timeinticks.&lt;filetype&gt;
		/// 
		/// From a folder path, it must start from the User Folder, for this you could use the WasteOnboard.Model.Storage.GetCacheDir() method
		/// where GetCacheDir() == Source:
		/// 
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private string m_localFilename;
		/// <summary>
		/// The unique key that resides at remote, that used to do any future fetching
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private string m_remoteUniqueKey;
		/// <summary>
		/// Remote file Naming
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private string m_remoteFilename;
		/// <summary>
		/// Document Type
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private string m_documentName;
		/// <summary>
		/// The single pointer of the attachment source, should be if not FromTouch, then likely FromJob, not likely it would
		/// come from a date range search
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private OnlineAttachmentSource m_source;
		/// <summary>
		/// MIME type - for setting the correct HTTP Header
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private string m_mimeType;
		/// <summary>
		/// File Size
		/// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    private long m_fileSizeInByte;

        /// <summary>
        /// Set only through the internal Status setter, so code outside this assembly can read the
        /// transfer progress but never drive it.
        /// </summary>
        private RemoteDataStatus m_status;

		/// <summary>
		/// Default Constructor
		/// </summary>
        public OnlineAttachment()
        {
            // Nothing is initialised here; every string field stays null and Status starts at the
            // enum's zero value until the setters run.
            Logger.Debug(LogSource, "Constructor");
        }
        
		/// <summary>
		/// Gets or Sets the Document Index, as defined in the Project source, an incremental number
		/// </summary>
		/// <value>The index.</value>
		public int Index
        {
            get { return m_index; }
            set
            {
                this.m_index = (value);
                // The source is derived from the index: an index equal to the numeric value of
                // FromJob marks a job attachment, and any other index, including zero unless
                // FromJob is zero, marks it FromTouch. Setting Source afterwards overrides this.
                this.Source = ((int)OnlineAttachmentSource.FromJob == this.m_index) ? OnlineAttachmentSource.FromJob : OnlineAttachmentSource.FromTouch;
                Logger.Debug(LogSource, "Setting Index to: " + this.m_index + ", Source: " + this.Source);
            }
        }

		/// <summary>
		/// Gets or Sets the full path of the local file, filename includes Doc Type and Job Uid
		/// </summary>
		/// <value>The local filename.</value>
		public string LocalFilename
        {
            get { return m_localFilename; }
            set
            {
                this.m_localFilename = (value);
                Logger.Debug(LogSource, "Setting LocalFilename to: " + this.m_localFilename);
            }
        }

		/// <summary>
		/// Gets or Sets Remote Unique Key is the name of the file on the remote server, not the file name.
		/// </summary>
		/// <value>The remote unique key.</value>
		public string RemoteUniqueKey
        {
            get { return m_remoteUniqueKey; }
            set
            {
                this.m_remoteUniqueKey = (value);
                Logger.Debug(LogSource, "Setting RemoteUniqueKey to: " + this.m_remoteUniqueKey);
            }
        }

		/// <summary>
		/// Gets or Sets Remote Path, the name of the file being saved
		/// </summary>
		/// <value>The remote path.</value>
		public string RemoteFilename
        {
            get { return m_remoteFilename; }
            set
            {
                this.m_remoteFilename = (value);
                Logger.Debug(LogSource, "Setting RemoteFilename to: " + this.m_remoteFilename);
            }
        }

		/// <summary>
		/// Gets or Sets Document Name   Don't make a lot sense, because this is a file name, not a document type
		/// </summary>
		/// <value>The name of the document.</value>
		public string DocumentName
        {
            get { return m_documentName; }
            set
            {
                this.m_documentName = (value);
                Logger.Debug(LogSource, "Setting DocumentName to: " + this.m_documentName);
            }
        }

		/// <summary>
		/// Gets or Sets this Attachment originates from Touch or Job.
		/// </summary>
		/// <value>The source.</value>
		public OnlineAttachmentSource Source
        {
            get { return m_source; }
            set
            {
                this.m_source = (value);
                Logger.Debug(LogSource, "Setting Source to: " + this.m_source);
            }
        }

		/// <summary>
		/// Gets or Sets the MIME type, should get a MIME type enum in the future
		/// </summary>
		/// <value>The type of the MIME.</value>
		public string MimeType
        {
            set
            {
                this.m_mimeType = (value);
                Logger.Debug(LogSource, "Setting MimeType to: " + this.m_mimeType);
            }
        }

		/// <summary>
		/// Gets or Sets the file size.  In Bytes, i don't think we're likely to send any files that big.
		/// </summary>
		/// <value>The size of the file in byte.</value>
		public long FileSizeInByte
        {
            set
            {
                this.m_fileSizeInByte = (value);
                Logger.Debug(LogSource, "Setting FileSizeInByte to: " + this.m_fileSizeInByte);
            }
        }

		/// <summary>
		/// Gets the Status of the transfer, this will progress up through a number of values before the uploading / downloading
		/// is complete
		/// </summary>
		/// <value>The status.</value>
		public RemoteDataStatus Status
        {
            get { return m_status; }
            internal set
            {
                // Logs before assigning, so the message holds both the old and the new status.
                Logger.Debug(LogSource, @"ID {0}  Status changed from {1} to {2}", GetHashCode(), Status, value);

                // The field is written before the event is raised, so handlers that read Status
                // see the new value. The event fires even when the value is unchanged.
                m_status = value;
                // Copy the delegate to a local before the null check if handlers may be detached
                // from another thread; as written, a handler removed between check and call would
                // cause a NullReferenceException.
                if (StatusChanged != null)
                {
                    StatusChanged(this, EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Occurs when the Status has changed, primarily of concern is for the download part
		/// </summary>
		[field: NonSerialized]
		public event EventHandler StatusChanged;

        private static readonly string LogSource = "OnlineAttachment";
    }
}
