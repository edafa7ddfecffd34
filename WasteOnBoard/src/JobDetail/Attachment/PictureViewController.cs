/*
 * A view controller for one job's pictures: a collection view lists them and an add button opens
 * the camera. A photo that is taken is scaled and JPEG-encoded, then named through a text prompt.
 * It is then written to the session's attachment folder, added to the matching job in the shared
 * session, and saved. Deleting a picture goes through a Yes/No prompt in the nested collection
 * source. Parent must be set before the add button is used, and m_job and m_session decide what
 * the button and the cells allow. After each change, UpdateView reloads the grid and the button on
 * the main thread, and CardItemUpdated is raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foundation;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail.Attachment
{
    [Register ("PictureViewController")]
    public class PictureViewController : UIViewController, ICardItem
    {
        #region Fields

        UIViewController m_parent;  // Parent of this controller

        /// <summary>
        /// Created on the first add and then kept, so its FinishedPickingMedia handler is attached
        /// only once.
        /// </summary>
        UIImagePickerController m_imagePicker;

        #endregion

        #region Constructors

        public PictureViewController ()
        {
        }

        /// <summary>
        /// The camera picker is presented and dismissed through this controller, so it has to be
        /// set before a picture can be added.
        /// </summary>
        public UIViewController Parent
        {
            set {
                m_parent = value;
            }
        }

        public override void DidReceiveMemoryWarning ()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning ();
            
            // Release any cached data, images, etc that aren't in use.
        }

        #endregion

        public override void ViewDidLoad ()
        {
            base.ViewDidLoad ();

            View.BackgroundColor = Util.MyUIUtil.StandardViewBackgroundcolor;

            pictureCollectionView.AllowsMultipleSelection = false;
            // The source reads m_job each time the grid reloads, so it shows whichever job is set
            // at that moment.
            pictureCollectionView.Source = new MyCollectionViewSource(this);
            UpdateAddButton();
        }

        #region ICardItem Members

        public UIView CardView
        {
            // The card has no view of its own here, so callers get null.
            get { return null; }
        }

        /// <summary>
        /// Raised after a picture has been added or deleted, so the card's owner can refresh.
        /// </summary>
        public event EventHandler CardItemUpdated;

        void OnCardItemUpdated ()
        {
            if (CardItemUpdated != null)
                CardItemUpdated (this, EventArgs.Empty);
        }

        #endregion

        #region Model
        
        Dalvaria.WasteOnBoard.Model.Job m_job;

        /// <summary>
        /// The job shown; its pictures and whether one may be added are shown again.
        /// </summary>
        public Dalvaria.WasteOnBoard.Model.Job Job
        {
            set { 
                m_job = value;
                // Before the view is loaded the outlets are not set, so only the field changes
                // here; ViewDidLoad fills the grid and the button later.
                if (IsViewLoaded)
                    UpdateView();
            }
        }
        
        /// <summary>
        /// When this is null, UpdateAddButton and the cells treat adding pictures as allowed by the
        /// session.
        /// </summary>
        Dalvaria.WasteOnBoard.Model.Session m_session;
        
        public Dalvaria.WasteOnBoard.Model.Session Session
        {
            set { 
                m_session = value;
            }
        }
        
        #endregion
        
        [Outlet]
        UIButton btnAdd { get; set; }

        /// <summary>
        /// The device-wide setting: pictures may be taken unless the DisablePictures feature is on.
        /// </summary>
        static bool PicturesEnabled
        {
            // A device with no feature list counts as having pictures enabled.
            get { return Dalvaria.WasteOnBoard.Model.Device.Features == null || !Dalvaria.WasteOnBoard.Model.Device.Features.Contains(Dalvaria.WasteOnBoard.Model.Feature.DisablePictures); }
        }

        void UpdateAddButton ()
        {
            // The button is hidden when there is no job or the job is read-only (its actions are
            // blocked); otherwise it stays visible and only its enabled state changes below.
            btnAdd.Hidden = m_job == null || m_job.ActionsBlocked;
                        
            // Adding needs three things: pictures enabled on the device, a session that allows
            // them (or no session), and a job that can still be completed or failed. For example,
            // a job that is not blocked but has AllowCompleteOrFail false shows the button
            // disabled.
            var canAddPicture = PicturesEnabled && (m_session == null || m_session.AllowAddPictures);
            bool ableToAdd = canAddPicture && m_job != null && m_job.AllowCompleteOrFail;
            SetButtonImage("imgPaperclip26");
            if (ableToAdd)
            {
                SetButtonEnabled(true);
                
                // While the job has no pictures, the enabled button also gets a translucent
                // coloured background.
                if (m_job.Pictures.Count == 0)
                {
                    SetButtonHighlighted(btnAdd.State);
                }
            }
            else 
            {   
                SetButtonEnabled(false);
            }
        }
        
        [Action ("OnAddPicture:")]
        void OnAddPicture (NSObject sender)
        {
            if (m_imagePicker == null)
            {
                // If creating the camera picker throws, its message is posted as a
                // DisplayMessageNotification under CaptionKey and nothing is presented.
                // m_imagePicker stays null, so the next tap tries again.
                try
                {
                    // have to do it here because when the controller is created, the StatusView is not ready
                    m_imagePicker =
                        new UIImagePickerController
                    {
                        SourceType = UIImagePickerControllerSourceType.Camera,
                        MediaTypes = new string[] { MobileCoreServices.UTType.Image },
                    };
                    m_imagePicker.FinishedPickingMedia += OnFinishedPickingMedia;
                }
                catch (Exception ex)
                {
                    NSMutableDictionary userInfo = new NSMutableDictionary();
                    userInfo.SetValueForKey(NSObject.FromObject(ex.Message), (NSString)"CaptionKey");
                    NSNotificationCenter.DefaultCenter.PostNotificationName("DisplayMessageNotification", null, userInfo);
                    return;
                }
            }

            // Shown modally from the parent, which dismisses it again once a picture has been
            // picked.
            m_parent.PresentModalViewController(m_imagePicker, true);
        }

        void OnTakePicture (UIControl button)
        {
            m_imagePicker.SourceType = UIImagePickerControllerSourceType.Camera;
            m_parent.PresentViewController (m_imagePicker, true, null);
        }

        /// <summary>
        /// Gets the picked image from the dictionary, scales it to 800 by 800, and encodes it as
        /// JPEG at quality 0.5. Only the byte array outlives the using block, so the title prompt's
        /// handler works with bytes alone.
        /// </summary>
        void OnFinishedPickingMedia (NSDictionary pictureDict)
        {
            m_parent.DismissModalViewController(true);

            byte[] bytes;
            UIImage finalPicture;
            // Retrieve the original jpeg image
            using (var image = (UIImage)pictureDict["UIImagePickerControllerOriginalImage"]){

                finalPicture = image.Scale(new CoreGraphics.CGSize(800, 800));

                using (NSData imageData = finalPicture.AsJPEG(.5f))
                    bytes = imageData.ToArray();

                finalPicture.Dispose();
            }
            
            // Retrieve the new image title
            UIAlertView alert = new UIAlertView ();
            alert.AddButton("Cancel");
            alert.AddButton ("OK");
            // Index 0 is Cancel, so the handler acts only when OK is pressed.
            alert.CancelButtonIndex = 0;
            alert.Title = NSBundle.MainBundle.LocalizedString("TITLEPICTURE", "TITLEPICTURE");
            alert.AlertViewStyle = UIAlertViewStyle.PlainTextInput;
            alert.GetTextField(0).Placeholder = NSBundle.MainBundle.LocalizedString("PHOTODESCRIPTION","PHOTODESCRIPTION");
            
            alert.Clicked += (s, b) =>
            {
                if (b.ButtonIndex != alert.CancelButtonIndex)
                {
                    var textField = alert.GetTextField(0);
                    string name = textField.Text;
                    var session = AppDelegateCommon.SharedInstance.Session;
                    // The picture goes onto the session's own copy of the job, matched by job
                    // number, not onto m_job. The job must still be in the session, because First
                    // throws when nothing matches.
                    var job = session.Jobs.First(j => j.JobNumber == m_job.JobNumber);
                    char[] trimChars = {'\t','\r','\n',' '}; //trim tabs etc
                    // If the name is empty or all whitespace, it becomes the local time as
                    // day-month-two-digit-year followed by 24-hour hours:minutes:seconds. TrimEnd
                    // is used only for this test; a non-empty name is kept untrimmed.
                    if (String.IsNullOrEmpty(name.TrimEnd(trimChars)))
                        name = DateTime.Now.ToString("dd-MM-yy-HH:mm:ss");
                    var att = new Dalvaria.WasteOnBoard.Model.Attachment.Picture
                    {
                        FileName = name,
                        MimeType = "image/jpeg",
                        Data = bytes,
                    };
                    // The picture is kept as a file in the session's attachment folder, which the
                    // job's picture cell shows, and goes to the back office with the job.
                    Directory.CreateDirectory(session.AttachmentDataPath);
                    // The file is named from the job number, a dash and the attachment id; for
                    // example, job "J1" with id 7 gives "J1-7.jpg".
                    att.LocalFilename = Path.Combine(session.AttachmentDataPath, job.JobNumber + "-" + att.Id + ".jpg");
                    File.WriteAllBytes(att.LocalFilename, bytes);

                    job.Pictures.Add(att);
                    // The job is saved after the file has been written, so the saved job refers to
                    // a file that is already on disk.
                    session.SaveModifiedJob(job);

                    UIApplication.SharedApplication.InvokeOnMainThread(() =>
                        { 
                            UpdateView();
                        }
                     );
                    OnCardItemUpdated();
                }
            };
            alert.Show();
        }

        /// <summary>
        /// Handler attached to the picker. A still image is first fitted to the screen, then
        /// wrapped in a dictionary under the original-image key. This lets the overload above scale
        /// it again to 800 by 800 and run the title prompt. When there is no image, the media is
        /// copied as a movie instead.
        /// </summary>
        void OnFinishedPickingMedia (object sender, UIImagePickerMediaPickedEventArgs e)
        {
            m_parent.DismissModalViewController(true);
            var control = sender as UIImagePickerController;
            var image = e.OriginalImage;
            UIImage finalPicture;
            if (image != null) {
                // ScaleImage is true if the original image's width or height is greater than the device's screen size (i.e. 320 x 480 for iPhone 4)
                // the final output image's width and height will be adjusted to that of the screen's size
                finalPicture = UIImageScaling.MyImageScaling.ScaleImage(image, true);
                OnFinishedPickingMedia(NSDictionary.FromObjectAndKey(finalPicture, UIImagePickerController.OriginalImage));
                return;
            }
            
            // MOVIE
            // Copy to cached directory's temporary folder path
            var path = Path.Combine(Dalvaria.WasteOnBoard.Model.Device.TmpDir, "movie.mov");
            NSError error;
            var res = NSFileManager.DefaultManager.Copy(e.MediaUrl, NSUrl.FromFilename(path), out error);
            if (!res)
            {
                Console.WriteLine("Error: " + error.LocalizedDescription);
            }
            UpdateView();
        }

        /// <summary>
        /// Can be called from any thread, because the reload and the button update are run through
        /// InvokeOnMainThread.
        /// </summary>
        public void UpdateView()
        {
            UIApplication.SharedApplication.InvokeOnMainThread(() =>
                        { 
                            pictureCollectionView.ReloadData();
                            UpdateAddButton();
                        }
                     );
        }

        [Outlet]
        UICollectionView pictureCollectionView { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (btnAdd != null) {
                btnAdd.Dispose ();
                btnAdd = null;
            }

            if (pictureCollectionView != null) {
                pictureCollectionView.Dispose ();
                pictureCollectionView = null;
            }
        }

        static readonly string LogSource = null;

        /// <summary>
        /// Data source for the picture grid. It has one section with a cell for each picture of
        /// m_job, and it runs the delete confirmation.
        /// </summary>
        private class MyCollectionViewSource : UICollectionViewSource {
            private PictureViewController m_controller;

            public MyCollectionViewSource(PictureViewController controller) {
                m_controller = controller;
                // The cell nib is registered in the constructor, so this source must be created
                // after pictureCollectionView is set, as ViewDidLoad does.
                UINib viewcell = UINib.FromName ("PictureCell", null);
                m_controller.pictureCollectionView.RegisterNibForCell(viewcell, PictureCell.Key);
            }

            public override nint NumberOfSections (UICollectionView collectionView)
            {
                return 1;
            }

            public override nint GetItemsCount (UICollectionView collectionView, nint section)
            {
                // With no job there are no cells.
                if (m_controller.m_job == null)
                    return 0;
                return m_controller.m_job.Pictures.Count;
            }

            public override UICollectionViewCell GetCell (UICollectionView collectionView, NSIndexPath indexPath)
            {
                var view = (PictureCell) collectionView.DequeueReusableCell(PictureCell.Key, indexPath);
                var att = m_controller.m_job.Pictures[(int)indexPath.Row];
                // The delete button follows the same rule as the add button, so a picture can be
                // removed only where one could be added.
                var canAddPicture = PicturesEnabled && (m_controller.m_session == null || m_controller.m_session.AllowAddPictures);
                bool allowDelete = canAddPicture && m_controller.m_job.AllowCompleteOrFail;
                view.Picture = att;
                view.Index = (int)indexPath.Row;
                view.ShowDeleteButton = allowDelete;
                view.UpdateView();
                // Cells are reused, so the handler is removed before it is added; otherwise a
                // reused cell would run it more than once for a single tap.
                view.DeleteMe -= HandleDeleteMe;
                view.DeleteMe += HandleDeleteMe;

                return view;
            }

            void HandleDeleteMe (object sender, EventArgs e)
            {
                var view = (PictureCell) sender;
                if (view.Picture != null)
                {
                    // The picture must have an Id, because Value is read directly.
                    OnDeleteAttachment (view.Picture.Id.Value);
                    m_controller.UpdateView();
                }
            }

            /// <summary>
            /// Created on the first deletion and shown again for later ones.
            /// </summary>
            UIAlertView deletedAlertView = null;

            private void OnDeleteAttachment(long id) {
                                        
                UIAlertView alert = new UIAlertView ();
                alert.AddButton("No");
                alert.AddButton("Yes");
                alert.CancelButtonIndex = 0;
                alert.Title =  NSBundle.MainBundle.LocalizedString("BTN_DELETEPHOTO", "BTN_DELETEPHOTO");
                alert.Clicked += (s, b) =>
				{
                    if (b.ButtonIndex != alert.CancelButtonIndex)
					{
                        var jobs = AppDelegateCommon.SharedInstance.Session.Jobs;
                        // The session's copy of the job is found by number and saved through the
                        // job collection. If the picture is already gone, nothing is saved and no
                        // update is raised, but the notice is still shown.
                        var job = jobs.First(j => j.JobNumber == m_controller.m_job.JobNumber);
						var att = job.Pictures.FirstOrDefault(a => a.Id == id);
						if (att != null)
						{
	                        job.Pictures.Remove(att);
                            jobs.SaveJob(job);
                        	m_controller.OnCardItemUpdated();
						}
                        
                        if (deletedAlertView == null) {
                            deletedAlertView = new UIAlertView ();
                            deletedAlertView.Title = NSBundle.MainBundle.LocalizedString("MSG_PHOTODELETEDLABEL", "MSG_PHOTODELENOTICE");
                            deletedAlertView.AddButton(NSBundle.MainBundle.LocalizedString("MsgOkBtn", "MsgOkBtn"));
                            deletedAlertView.CancelButtonIndex = 0;
                        }

                        deletedAlertView.Show();
						
					}
				};
				alert.Show();
                
            }
        }

        /// <summary>
        /// The same icon is set for the normal, highlighted, disabled and highlighted-selected
        /// states, so it does not change as the button's state changes.
        /// </summary>
        void SetButtonImage (string img)
        {
            var image = UIImage.FromBundle (img);
            btnAdd.SetImage (image, UIControlState.Normal);
            btnAdd.SetImage (image, UIControlState.Highlighted);
            btnAdd.SetImage (image, UIControlState.Disabled);
            btnAdd.SetImage (image, UIControlState.Highlighted | UIControlState.Selected);
        }

        void SetButtonEnabled (bool enabled)
        {           
            btnAdd.Enabled = enabled;
        }

        /// <summary>
        /// Uses the same 25% opaque colour as the background for the normal, disabled, highlighted
        /// and selected states.
        /// </summary>
        void SetButtonHighlighted (UIControlState state)
        {
            const float Alpha = 0.25f;

            foreach (UIControlState curstate in new[] { UIControlState.Normal, UIControlState.Disabled, UIControlState.Highlighted, UIControlState.Selected })
            {
                UIColor bgColor;
                bgColor = new UIColor (red:243/255f, green:119/255f, blue:60/255f, alpha:Alpha);

                btnAdd.SetBackgroundImage (imageFromColor (bgColor), curstate);
            }
        }

        /// <summary>
        /// Draws a 65 by 54 image filled with the colour, for use as a button background; the image
        /// context is ended before the image is returned.
        /// </summary>
        UIImage imageFromColor (UIColor color)
        {
            const int width = 65;
            const int height = 54;
            
            var size = new CoreGraphics.CGSize (width, height);
            UIGraphics.BeginImageContext (size);
            var ctx = UIGraphics.GetCurrentContext ();
            ctx.SetFillColor (color.CGColor);
            ctx.FillRect (new CoreGraphics.CGRect (0, 0, width, height));
            
            var image = UIGraphics.GetImageFromCurrentImageContext ();
            UIGraphics.EndImageContext ();
            return image;
        }
    }
}
