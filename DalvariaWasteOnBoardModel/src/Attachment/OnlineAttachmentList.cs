using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
    [Serializable]
    public class OnlineAttachmentList
    {
        /// <summary>
        /// Empty until the session lists the attachments.
        /// </summary>
        private List<OnlineAttachment> m_items = new List<OnlineAttachment>();
        private RemoteDataStatus m_status;

        public OnlineAttachmentList()
        { }


		/// <summary>
		/// Gets the Document items associated with this
		/// </summary>
		public List<OnlineAttachment> Items
        {
            get
            {
                return m_items;
            }
            internal set
            {
                m_items = value;
            }
        }

		/// <summary>
		/// Gets the Status of the connection progress, for a local cached file, it will skip straight to Complete
		/// when the method has finished
		/// </summary>
		public RemoteDataStatus Status
        {
            get { return m_status; }
            internal set
            {
                Logger.Debug("OnlineAttachmentList", @"ID {0} Attachment List changed from {1} to {2}", GetHashCode(), Status, value);

                // As in OnlineAttachment, the event is raised after the field is updated, and also
                // when the value does not change.
                m_status = value;
                if (StatusChanged != null)
                {
                    StatusChanged(this, EventArgs.Empty);
                }
            }
        }

        [field: NonSerialized]
        public event EventHandler StatusChanged;

    }
}
