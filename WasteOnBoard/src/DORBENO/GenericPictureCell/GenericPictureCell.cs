/*
 * A collection cell that shows a picture from a file path, its one-based position and a delete
 * button that can be hidden. Callers set PicturePath, Index and ShowDeleteButton once the outlets
 * are connected, and listen to DeleteMe, which the delete button's action raises with the cell as
 * sender.
 */
using Foundation;
using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.GenericPictureCell
{
    [Register("GenericPictureCell")]
    public class GenericPictureCell : UICollectionViewCell
    {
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

        static GenericPictureCell()
        {
        }

        #region CARD-SPECIFIC
        public string PicturePath
        {
            // The image is loaded from the file at value each time this is set; there is no
            // getter.
            set { imgPicture.Image = new UIImage(value); }
        }

        public int Index
        {
            // Shown one-based: index 0 reads as 1, index 4 as 5.
            set { labIndex.Text = (value + 1).ToString(); }
        }

        public void UpdateView()
        {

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
            // Raised only when a handler is attached. The sender is the cell, so the owner can
            // tell which item to remove.
            if (DeleteMe != null)
                DeleteMe(this, EventArgs.Empty);
        }

        public event EventHandler DeleteMe;
        #endregion
    }
}
