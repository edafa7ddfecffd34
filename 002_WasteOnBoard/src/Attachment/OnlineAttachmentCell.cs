using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.Attachment
{
    [Register("OnlineAttachmentCell")]
    public class OnlineAttachmentCell : UITableViewCell
    {
        #region Constants

        /// <summary>
        /// This reuse identifier must equal the one the table view uses to register or dequeue this
        /// cell, or the cell cannot be reused.
        /// </summary>
        public static readonly NSString Key = new NSString("OnlineAttachmentCell");
        public static readonly UINib Nib;
        private static readonly string LogSource = "OnlineAttachmentCell";

        #endregion

        #region Fields

        private OnlineAttachment m_data;

        #endregion

        #region Properties

        /// <summary>
        /// Session and Data are write-only, so the cell receives them from its owner and exposes
        /// neither back.
        /// </summary>
        public Session Session
        {
            set
            {
                
            }
        }

        public OnlineAttachment Data
        {
            set
            {
                
            }
        }

        #endregion

        #region Events

        private void HandleStatusChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region Public Methods

        public void UpdateView()
        {
        }

        #endregion

        /// <summary>
        /// The selector string, including its trailing colon for the sender argument, must match
        /// the action connection in the interface file. Renaming only the C# method keeps the
        /// connection working.
        /// </summary>
        [Action("OnDownloadClicked:")]
        void OnDownloadClicked(NSObject sender)
        {
        }

        void DownloadFile()
        {
        }

        void OpenFile()
        {
        }

        private class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
        {
        }

        #region IB/Designer

        /// <summary>
        /// Each outlet name must match its connection in the interface file.
        /// </summary>
        [Outlet]
        UIActivityIndicatorView actStatus { get; set; }

        [Outlet]
        UIButton btnDownload { get; set; }

        [Outlet]
        UIImageView imageIcon { get; set; }

        [Outlet]
        UILabel labFilename { get; set; }

        [Outlet]
        UILabel labIndex { get; set; }

        [Outlet]
        UILabel labStatus { get; set; }

        [Outlet]
        UIProgressView progressDownload { get; set; }

        void ReleaseDesignerOutlets()
        {
        }

        #endregion

        /// <summary>
        /// The runtime calls this constructor when it dequeues or loads the cell from the nib.
        /// </summary>
        public OnlineAttachmentCell(IntPtr handle) : base(handle)
        {
        }
    }
}
