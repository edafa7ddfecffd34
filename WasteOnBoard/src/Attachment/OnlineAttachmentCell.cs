/*
 * Shows one online attachment as a table cell: its index, document name, download status, and a
 * button titled with the remote file name. Setting Data moves the StatusChanged subscription from
 * the previous attachment to the new one and redraws, and each later status change redraws on the
 * main thread. Tapping the button opens the local file when the attachment is Completed and the
 * file is on disk. Otherwise it asks the session to download the file and opens it when the
 * download finishes, but only if the cell still shows the same attachment. Session must be set
 * before a tap that needs a download.
 */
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

        public static readonly NSString Key = new NSString("OnlineAttachmentCell");
        public static readonly UINib Nib;
        private static readonly string LogSource = "OnlineAttachmentCell";

        static OnlineAttachmentCell()
        {
            // The nib is loaded once, from the main bundle, when the class is first used; callers
            // instantiate cells from it.
            Nib = UINib.FromName("OnlineAttachmentCell", NSBundle.MainBundle);
        }

        #endregion

        #region Fields

        private OnlineAttachment m_data;
        private Session m_session;
        private UIDocumentInteractionController m_documentController;

        #endregion

        #region Properties

        public Session Session
        {
            set
            {
                m_session = value;
            }
        }

        /// <summary>
        /// The attachment shown; the cell follows its download.
        /// </summary>
        public OnlineAttachment Data
        {
            set
            {
                // Unhooking the previous attachment first means its later status changes no longer
                // redraw a cell that now shows another one.
                if (m_data != null)
                    m_data.StatusChanged -= HandleStatusChanged;
                m_data = value;
                if (m_data != null)
                    m_data.StatusChanged += HandleStatusChanged;
                // When Data is set to null, UpdateView returns at once and the labels keep what
                // they showed before.
                UpdateView();
            }
        }

        #endregion

        #region Events

        private void HandleStatusChanged(object sender, EventArgs e)
        {
            // The handler only hops to the main thread, so the UIKit updates in UpdateView run
            // there whichever thread raises the event.
            InvokeOnMainThread(UpdateView);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The attachment's number, name and download status; its button (the file's name) downloads
        /// and opens it.
        /// </summary>
        public void UpdateView()
        {
            if (m_data == null)
                return;
            var transferring = m_data.Status == RemoteDataStatus.Transferring;
            labIndex.Text = m_data.Index.ToString();
            labFilename.Text = m_data.DocumentName;
            // NotReady shows no status text; every other status shows the localized text looked up
            // by the enum member's name.
            labStatus.Text = m_data.Status == RemoteDataStatus.NotReady ? null : TextConstants.GetText(m_data.Status.ToString());
            btnDownload.SetTitle(m_data.RemoteFilename, UIControlState.Normal);
            // While transferring, the button is disabled, so a second tap cannot start another
            // download of the same file.
            btnDownload.Enabled = !transferring;
            // The progress bar and spinner are visible only while transferring, and the spinner is
            // animated only then.
            progressDownload.Hidden = actStatus.Hidden = !transferring;
            if (transferring)
                actStatus.StartAnimating();
            else
                actStatus.StopAnimating();
        }

        #endregion

        [Action("OnDownloadClicked:")]
        void OnDownloadClicked(NSObject sender)
        {
            if (m_data == null)
                return;
            // A Completed status whose local file is gone from disk takes the download path again,
            // rather than opening a missing file.
            if (m_data.Status == RemoteDataStatus.Completed && System.IO.File.Exists(m_data.LocalFilename))
                OpenFile();
            else
                DownloadFile();
        }

        /// <summary>
        /// The session downloads the file; once it is there it opens.
        /// </summary>
        void DownloadFile()
        {
            // The attachment is captured at tap time, so the callback can tell whether the cell
            // was given another attachment meanwhile.
            var data = m_data;
            m_session.DownloadOnlineAttachmentAsync(data, false, (s, e) => InvokeOnMainThread(() =>
            {
                // This runs on the main thread. If Data was replaced while downloading, or the
                // download did not complete, nothing opens.
                if (data == m_data && data.Status == RemoteDataStatus.Completed)
                    OpenFile();
            }));
        }

        /// <summary>
        /// The downloaded file is shown in the document preview, over the app's screen.
        /// </summary>
        void OpenFile()
        {
            // The controller is kept in a field, so it stays referenced while its preview is
            // shown; each open replaces it.
            m_documentController = UIDocumentInteractionController.FromUrl(NSUrl.FromFilename(m_data.LocalFilename));
            m_documentController.Name = m_data.DocumentName;
            m_documentController.Delegate = new MyDocumentInteractionControllerDelegate();
            // PresentPreview returns false when no preview can be shown; then only a warning with
            // the local path is logged.
            if (!m_documentController.PresentPreview(true))
                Dalvaria.WasteOnBoard.Util.Logger.Warn(LogSource, "No preview of " + m_data.LocalFilename);
        }

        private class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
        {
            /// <summary>
            /// The preview is presented from the app's current top controller, not from this cell.
            /// </summary>
            public override UIViewController ViewControllerForPreview(UIDocumentInteractionController controller)
            {
                return AppDelegateCommon.SharedInstance.TopController;
            }
        }

        #region IB/Designer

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

        public OnlineAttachmentCell(IntPtr handle) : base(handle)
        {
        }
    }
}
