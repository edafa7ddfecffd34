/*
 * A collection cell for one attachment picture: its file name, its image loaded from a local file,
 * its one-based position and a delete button that can be hidden. Set Picture, then call
 * UpdateView. DeleteMe is raised with the cell as sender when the delete button's action fires.
 */
using Foundation;
using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.JobDetail.Attachment
{
    [Register("PictureCell")]
    public class PictureCell : UICollectionViewCell
    {
        static PictureCell()
        {
        }

        #region CARD-SPECIFIC
        private void WireupEvents()
        {
        }

        /// <summary>
        /// The cell's name as an NSString.
        /// </summary>
        public static readonly NSString Key = new NSString("PictureCell");

        public Picture Picture { set; get; }

        public string AttachmentDataPath { set; private get; }

        public int Index
        {
            // One-based: index 0 shows as 1.
            set { labIndex.Text = (value + 1).ToString(); }
        }

        public void UpdateView()
        {
            // Picture must be set first. The image is read again from its LocalFilename on every
            // call.
            labTitle.Text = Picture.FileName;
            imgPicture.Image = new UIImage(Picture.LocalFilename);
        }

        public bool ShowDeleteButton
        {
            set
            {
                // Hidden and disabled together, so a hidden button cannot fire.
                btnDelete.Hidden = !value;
                btnDelete.Enabled = value;
            }
        }

        [Action("OnDeleteClicked:")]
        private void OnDeleteClicked(NSObject sender)
        {
            // Raised only when a handler is attached; the cell is the sender.
            if (DeleteMe != null)
                DeleteMe(this, EventArgs.Empty);
        }

        public event EventHandler DeleteMe;
        #endregion

        [Outlet]
        UIButton btnDelete { get; set; }

        [Outlet]
        UIImageView imgPicture { get; set; }

        [Outlet]
        UILabel labIndex { get; set; }

        [Outlet]
        UILabel labTitle { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btnDelete != null) {
                btnDelete.Dispose();
                btnDelete = null;
            }

            if (imgPicture != null) {
                imgPicture.Dispose();
                imgPicture = null;
            }

            if (labIndex != null) {
                labIndex.Dispose();
                labIndex = null;
            }

            if (labTitle != null) {
                labTitle.Dispose();
                labTitle = null;
            }
        }
    }
}
