/*
 * Edits one instruction of a job, or creates a new one when PositionInstruction is -1. ViewDidLoad
 * builds the navigation buttons, a card holding the title and text cells, and a picture card.
 * InstructionState compares the typed texts with the stored instruction, and SaveInstruction uses
 * it to create or update through Session, delete, or just close. The local Job is changed only
 * inside successful server callbacks, after which UpdateParentView is called. While the screen
 * shows, text-change notifications keep the save button enabled only when there is something to
 * save.
 */
using System;
using System.Drawing;
using System.Linq;
using Dalvaria.WasteOnBoard.Util;
using BigTed;
using MonoTouch.Dialog;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.DORBENO.Instruction;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Helper;
using WasteOnBoard.Util;
using JobInstruction = Dalvaria.WasteOnBoard.Model.Instruction.Instruction;

namespace WasteOnBoard.DORBENO.JobDetail.Instruction
{
    [Register("InstructionDetailViewController")]
    public class InstructionDetailViewController : UICardsDetailViewController
    {
        private const string LogSource = "JobdetailController";
        /// <summary>
        /// The same status text is shown while creating, updating and deleting.
        /// </summary>
        private const string ActionNewInstruction = "Adding new instruction";
        private const string ActionNewImage = "Adding new image";

        #region Factory

        #region Exit state

        /// <summary>
        /// NewInstruction means text was typed for a new instruction. DeleteLastInstruction means
        /// an existing instruction had both fields cleared, and ModifiedInstruction means either
        /// field changed. Na means there is nothing to save.
        /// </summary>
        private enum ExitState
        {
            NewInstruction,
            DeleteLastInstruction,
            ModifiedInstruction,
            Na

        }

        #endregion Exit state

        #endregion Factory

        public Job Job { get; set; }
        /// <summary>
        /// -1 means a new instruction. Any other value indexes Job.Instructions and must be in
        /// range.
        /// </summary>
        public int PositionInstruction { get; set; }
        public Session Session { get; set; }
        /// <summary>
        /// Invoked without a null check after every successful save or delete, so it must be set
        /// beforehand.
        /// </summary>
        public Action UpdateParentView { private get; set; }


        /// <summary>
        /// A new instruction with any non-blank field is NewInstruction. Otherwise the result is Na
        /// unless Session.SelectedJob's first instruction has the id
        /// Session.MobileKeyIdInstruction. After that, the fields are compared with that job's
        /// entry at PositionInstruction. For example, with a stored Section "A" and Description
        /// "B", clearing both gives DeleteLastInstruction, while changing the title to "C" gives
        /// ModifiedInstruction. A new instruction with blank fields ends as Na.
        /// </summary>
        private ExitState InstructionState
        {
            get
            {

                if (PositionInstruction == -1
                    && (!string.IsNullOrWhiteSpace(_titleCell.GetTitle) || !string.IsNullOrWhiteSpace(_instructionCell.GetTitle)))
                {
                    return ExitState.NewInstruction;
                }
                var job = Session.SelectedJob;
                if (job == null || job.Instructions == null || !job.Instructions.Any()
                    || job.Instructions[0].InstructionId != Session.MobileKeyIdInstruction)
                {
                    return ExitState.Na;
                }
                if (PositionInstruction >= 0
                    && (_titleCell.GetTitle != job.Instructions[PositionInstruction].Section || _instructionCell.GetTitle != job.Instructions[PositionInstruction].Description))
                {
                    return _titleCell.GetTitle == string.Empty && _instructionCell.GetTitle == string.Empty ? ExitState.DeleteLastInstruction : ExitState.ModifiedInstruction;
                }
                return ExitState.Na;
            }
            //Query if some cards were delete/updated or a new card was created
        }

        private WasteOnBoard.DORBENO.Instruction.SingleLineTextInputCell _titleCell;
        private WasteOnBoard.DORBENO.Instruction.MultiLineTextInputCell _instructionCell;
        private WasteOnBoard.DORBENO.Instruction.ImageSlideShowCell _pictureCell;
        /// <summary>
        /// Copy of PositionInstruction, used when loading the pictures of an existing instruction.
        /// </summary>
        private int _positionImage;

        /// <summary>
        /// enable chooses between the editable screen and the read-only one without picture
        /// editing.
        /// </summary>
        public InstructionDetailViewController(bool enable)
            : base(UiConstants.CardCollectionSpacing, "Instruction Details", UiConstants.GrayColor)
        {
            _enabled = enable;

        }
        private bool _enabled;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetupNavBarButton();
            // InitCards creates _pictureCell, so it must run before the picture card is added.
            InitCards();

            AddCardSafely(new ImageAddCardView(_pictureCell.View, AddPicture));

            UpdateView();
        }

        public override void ViewDidAppear(bool animated)
        {
            if (_enabled)
            {
                // For an existing instruction, its stored pictures are loaded into the picture
                // cell each time the screen appears.
                ShowFullInstructionDetail();
            }
            else
            {
                ShowInstructionNoPictures();
            }
            base.ViewDidAppear(animated);
            // While the screen shows, its save button follows what is typed.
            _textChanged = new[] { "UITextFieldTextDidChangeNotification", "UITextViewTextDidChangeNotification" }.Select(name =>
                NSNotificationCenter.DefaultCenter.AddObserver(new NSString(name), n => UpdateBackButton(InstructionState != ExitState.Na))).ToArray();
        }

        /// <summary>
        /// Starts empty, so ViewWillDisappear has nothing to remove before the first appearance.
        /// </summary>
        private NSObject[] _textChanged = new NSObject[0];

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            // Removes the observers added in ViewDidAppear, so typing elsewhere no longer touches
            // this screen's button.
            foreach (var observer in _textChanged)
                NSNotificationCenter.DefaultCenter.RemoveObserver(observer);
        }

        #region Enabled

        private void ShowFullInstructionDetail()
        {
            _enabled = true;
            _pictureCell.Enabled = true;
            // Pictures are shown and can be edited, but tapping a picture is turned off.
            _pictureCell.TapEnable = false;
            //rule out a new instruction
            if (PositionInstruction >= 0)
            {
                _positionImage = PositionInstruction;
                var item = Job.Instructions[_positionImage];
                // Each stored picture is added by its local file name and id.
                foreach (var image in item.Pictures.Values)
                {
                    _pictureCell.AddPicture(image.LocalFilename, image.Id);
                }
                _pictureCell.ShowPictures();
            }
            UpdateView();
        }

        private void ShowInstructionNoPictures()
        {
            // Both text cells and the picture cell become read-only; stored pictures are shown but
            // not loaded here.
            _titleCell.Enabled = false;
            _instructionCell.Enabled = false;
            _pictureCell.Enabled = false;
            _pictureCell.ShowPictures();
            UpdateView();
        }
        #endregion Enabled

        /// <summary>
        /// Both cells are set from the stored instruction (null for a new one), which replaces what
        /// their fields show. The save button is then enabled only when InstructionState finds
        /// something to save.
        /// </summary>
        private void UpdateView()
        {
            CreateOrUpdateTitleCell();
            CreateOrUpdateInstructionCell();
            UpdateBackButton(InstructionState != ExitState.Na);
        }

        private void InitCards()
        {
            // Spacing between cards on this screen.
            ItemSpace = 50;
            Logger.Debug("TEST ICARD HEIGHT i", "4");
            Logger.Debug("TEST ICARD HEIGHT", UiConstants.GrayColor.CGColor.Components[0].ToString());
            Logger.Debug("TEST ICARD HEIGHT", UiConstants.GrayColor.CGColor.Components[1].ToString());
            Logger.Debug("TEST ICARD HEIGHT", UiConstants.GrayColor.CGColor.Components[2].ToString());
            // Builds the cells that ViewDidLoad and UpdateView depend on.
            ShowNewInstruction();

        }

        /// <summary>
        /// The request is built from the current fields and the picture file names. -1 creates a
        /// new instruction, and any other position updates that entry. On a non-null result, a new
        /// instruction is appended with the returned id and the screen closes. An update replaces
        /// the entry, keeping its id, and the screen stays open. A null result only shows an error
        /// toast.
        /// </summary>
        private void AddNewInstruction()
        {
            var btApi = Session;
            var instructionParam = new InstructionParam
            {
                Title = _titleCell.GetTitle,
                Description = _instructionCell.GetTitle,
                ImageFiles = _pictureCell.GetPicturesFilename()
            };
            if (PositionInstruction == -1)
            {
                BTProgressHUD.Show(ActionNewInstruction, UiConstants.BtProgressHudOptions);
                btApi.InstructionAsync(instructionParam, j =>
                {
                    BTProgressHUD.Dismiss();
                    if (j != null)
                    {
                        Job.Instructions.Add(new JobInstruction()
                        {
                            Section = _titleCell.GetTitle,
                            Description = _instructionCell.GetTitle,
                            Pictures = JobInstruction.ByFileName(_pictureCell.GetPictures()),
                            InstructionId = j.InstructionId
                        });
                        UpdateParentView();
                        BTProgressHUD.ShowToast("Instruction created", UiConstants.BtProgressHudOptions);
                        // Back on the job, which shows it (as after a delete): saving again here
                        // would send it once more.
                        TopViewController.PopViewController(true);
                    }
                    else
                    {
                        BTProgressHUD.ShowToast("Error in Creating Instruction", UiConstants.BtProgressHudOptions);
                    }
                });
            }
            else
            {
                BTProgressHUD.Show(ActionNewInstruction, UiConstants.BtProgressHudOptions);
                btApi.UpdateInstructionAsync(new UpdateInstructionParam
                {
                    Id = Job.Instructions[PositionInstruction].InstructionId,
                    Deleted = false,
                    InstructionParam = instructionParam
                }, j =>
                {
                    BTProgressHUD.Dismiss();
                    if (j != null)
                    {
                        Job.Instructions[PositionInstruction] = new JobInstruction
                        {
                            Section = _titleCell.GetTitle,
                            Description = _instructionCell.GetTitle,
                            Pictures = JobInstruction.ByFileName(_pictureCell.GetPictures()),
                            InstructionId = Job.Instructions[PositionInstruction].InstructionId
                        };
                        UpdateParentView();
                        BTProgressHUD.ShowToast("Instruction updated", UiConstants.BtProgressHudOptions);
                    }
                    else
                    {
                        BTProgressHUD.ShowToast("Error in updating Instruction", UiConstants.BtProgressHudOptions);
                    }
                });
            }
        }

        /// <summary>
        /// InputText on this cell only stores the value, so UpdateView is needed to show it.
        /// </summary>
        private void CreateOrUpdateTitleCell()
        {
            //Update the cell description
            _titleCell.InputText = (PositionInstruction == -1)
                                       ? null
                                       : Job.Instructions[PositionInstruction].Section;
            _titleCell.UpdateView();

            _titleCell.Enabled = _enabled;
        }


        /// <summary>
        /// This cell's InputText setter pushes the text to the view itself.
        /// </summary>
        private void CreateOrUpdateInstructionCell()
        {
            //Update the cell text
            _instructionCell.InputText = PositionInstruction == -1
                                             ? null
                                             : Job.Instructions[PositionInstruction].Description;

            _instructionCell.Enabled = _enabled;
        }

        private void ShowNewInstruction()
        {
            Logger.Debug("TEST ICARD HEIGHT i" + DateTime.UtcNow.ToString(), "5");
            var root = new RootElement(String.Empty);
            var section = new Section();
            // Instantiate returns the nib's top-level objects; the cell is the first of them.
            _titleCell = (WasteOnBoard.DORBENO.Instruction.SingleLineTextInputCell)WasteOnBoard.DORBENO.Instruction.SingleLineTextInputCell.Nib.Instantiate(null, null)[0];
            _titleCell.UpdateView();
            // Tapping the row puts the cursor into the title field.
            _titleCell.Tap += delegate { _titleCell.SelectedCell(); };
            _titleCell.Title = "Title";
            _instructionCell = (WasteOnBoard.DORBENO.Instruction.MultiLineTextInputCell)WasteOnBoard.DORBENO.Instruction.MultiLineTextInputCell.Nib.Instantiate(null, null)[0];
            _instructionCell.Title = "Instruction";
            _pictureCell = new ImageSlideShowCell(_enabled);
            // A long press on a picture asks for confirmation before DeleteImageFromInstruction
            // runs; cancelling does nothing.
            _pictureCell.OnPictureLongPress += (s, e) =>
            {
                var deleteActionSheet = new MRCAlertView("Delete Image", "Are you sure you would like to delete this image?", () =>
                DeleteImageFromInstruction(e.ImageFileName), actionSheet =>
                {
                });
                deleteActionSheet.Show();
            };
            if (PositionInstruction != -1)
            {
                Logger.Debug("TEST ICARD HEIGHT i" + DateTime.UtcNow.ToString(), "6");
                _positionImage = PositionInstruction;
            }
            section.Add(_titleCell);
            section.Add(_instructionCell);
            root.Add(section);
            // Both text cells sit in one section of a single dialog card.
            AddCardSafely(new DialogViewController(root).View);
        }

        private UIBarButtonItem saveBarButtonItem, deleteImageBarButtonItem;

        /// <summary>
        /// Save goes in the left slot. The delete button is added only on the editable screen.
        /// </summary>
        private void SetupNavBarButton()
        {
            saveBarButtonItem = new UIBarButtonItem(UIImage.FromBundle("save_normal.png"), UIBarButtonItemStyle.Plain, (sender, args) =>
            SaveInstruction()
                );
            insertButton(saveBarButtonItem, ButtonLocations.LeftButton);
            // The back button stays beside it: the save button is enabled only with something to save.
            NavigationItem.LeftItemsSupplementBackButton = true;

            if (_enabled)
            {
                deleteImageBarButtonItem = new UIBarButtonItem(UIImage.FromBundle("detail_delete_normal.png"), UIBarButtonItemStyle.Plain,
                                                                   (sender, args) =>
                                                                   DeleteLastInstruction());
                insertButton(deleteImageBarButtonItem);

                
            }
         
        }

        /// <summary>
        /// Button 0 opens the camera and button 1 the photo library; cancel or any other index does
        /// nothing. The picked-image handler is removed before it is added, so opening this
        /// repeatedly keeps one subscription on the shared picker.
        /// </summary>
        private void AddPicture()
        {
            const string btn0Title = "Capture Image";
            const string btn1Title = "From Library";
            var popupQuery = new UIActionSheet("Add Image", null, null, UiConstants.CancelButtonText, new[] { btn0Title, btn1Title });
            popupQuery.Clicked += delegate(object o, UIButtonEventArgs buttonEventArgs)
            {
                switch (buttonEventArgs.ButtonIndex)
                {
                    case 0:
                        {
                            //Capture Image code goes in here. 
                            MyHelper.SharedPickerController.ImageSaved -= OnPictureSelected;
                            MyHelper.SharedPickerController.ImageSaved += OnPictureSelected;

                            MyHelper.SharedPickerController.ShowInController(
                                 NavHelper.PresentingJobVC, UIImagePickerControllerSourceType.Camera);
                            break;
                        }
                    case 1:
                        {
                            //Picking from library goes here
                            MyHelper.SharedPickerController.ImageSaved -= OnPictureSelected;
                            MyHelper.SharedPickerController.ImageSaved += OnPictureSelected;


                            MyHelper.SharedPickerController.ShowInController(
                                  NavHelper.PresentingJobVC, UIImagePickerControllerSourceType.PhotoLibrary);
                            break;
                        }
                    default:
                        {
                            //Cancel
                            break;
                        }
                }
            };
            popupQuery.ShowInView(NavHelper.PresentingJobVC.View);
        }

        /// <summary>
        /// Refreshes the cells, then checks InstructionState. Na closes at once; every other state
        /// asks for confirmation before closing.
        /// </summary>
        private void NavigateBack()
        {
            UpdateView();
            switch (InstructionState)
            {
                case ExitState.NewInstruction:
                    {
                        var popup =
                            new MRCAlertView("Unsaved Changes",
                                             "There are unsaved changes, are you sure you want to go back?",
                                             () => TopViewController.PopViewController(true));
                        popup.Show();
                        break;
                    }
                case ExitState.Na:
                    {
                        TopViewController.PopViewController(true);
                        break;
                    }
                default:
                    {
                        var popup =
                            new MRCAlertView("Unsaved Changes",
                                             "You have changes which have not yet been saved, are you sure you want to go back?",
                                             () => TopViewController.PopViewController(true));
                        popup.Show();
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends only the file to delete for this instruction. The picture is removed locally only
        /// after the server accepts the change; a new instruction's is only on the screen.
        /// </summary>
        private void DeleteImageFromInstruction(string imageFile)
        {
            var btApi = Session;
            // A new instruction's pictures exist only on the screen, so the picture is removed
            // without a server call.
            if (PositionInstruction == -1)
            {
                _pictureCell.DeleteImage(imageFile);
                return;
            }
      
            // Deleted is false, so the instruction itself is kept and only the listed file is
            // dropped.
            btApi.UpdateInstructionAsync(new UpdateInstructionParam
            {
                Id = Job.Instructions[PositionInstruction].InstructionId,
                Deleted = false,
                InstructionParam = new InstructionParam
                {
                    DeleteImageFiles = new[] { imageFile }
                }
            }, j =>
            {
                if (j != null)
                {
                    _pictureCell.DeleteImage(imageFile);
                    // The stored pictures are rebuilt from whatever the picture cell still holds.
                    Job.Instructions[PositionInstruction].Pictures = JobInstruction.ByFileName(_pictureCell.GetPictures());
                    UpdateParentView();
                    BTProgressHUD.ShowToast("Image Deleted", UiConstants.BtProgressHudOptions);
                }
                else { BTProgressHUD.ShowToast("Error trying to delete image", UiConstants.BtProgressHudOptions); }
            });
        }

        /// <summary>
        /// New and modified instructions both go through AddNewInstruction, which picks create or
        /// update from PositionInstruction. Na just closes the screen.
        /// </summary>
        private void SaveInstruction()
        {
            switch (InstructionState)
            {
                case ExitState.NewInstruction:
                case ExitState.ModifiedInstruction:
                    {
                        AddNewInstruction();
                        break;
                    }
                case ExitState.DeleteLastInstruction:
                    {
                        DeleteInstruction();
                        break;
                    }
                default:
                    {
                        TopViewController.PopViewController(true);
                        break;
                    }
            }
        }

        private void DeleteLastInstruction()
        {
            // With both fields already empty, the instruction is deleted without asking.
            if (_titleCell.GetTitle == string.Empty && _instructionCell.GetTitle == string.Empty)
            {
                DeleteInstruction();
                return;
            }

            var alert = new MRCAlertView("Delete Instruction",
                                         String.Format(
                                             "Are you sure you would like to delete the current instruction?"),
                                         () => DeleteInstruction());
            alert.Show();
        }

        /// <summary>
        /// A new instruction (-1) is not on the job yet: the screen just closes. Otherwise the entry
        /// is removed locally only after the server succeeds, and then the screen closes.
        /// </summary>
        private void DeleteInstruction()
        {
            var btApi = Session;
            Logger.Debug("Postion of Instruction", PositionInstruction.ToString());
            if (PositionInstruction == -1)
            {
                TopViewController.PopViewController(true);
                return;
            }

            BTProgressHUD.Show(ActionNewInstruction, UiConstants.BtProgressHudOptions);
            btApi.UpdateInstructionAsync(new UpdateInstructionParam
            {
                Id = Job.Instructions[PositionInstruction].InstructionId,
                Deleted = true,
            }, j =>
            {
                BTProgressHUD.Dismiss();
                if (j != null)
                {
                    // Removing the entry shifts every later instruction down one index.
                    Job.Instructions.RemoveAt(PositionInstruction);
                    BTProgressHUD.ShowToast("Instruction deleted", UiConstants.BtProgressHudOptions);
                    UpdateParentView();
                    TopViewController.PopViewController(true);
                }
                else
                {
                    BTProgressHUD.ShowToast("Error in deleting Instruction", UiConstants.BtProgressHudOptions);
                }
            });

        }

        /// <summary>
        /// Reads the file the shared picker saved. Only camera images are scaled, saved to
        /// documents and added to the picture cell; library picks are not added here.
        /// </summary>
        private void OnPictureSelected(object sender, EventArgs e)
        {
            var picName = string.Empty;
            var image = NSData.FromFile(MyHelper.SharedPickerController.ImagePath);
            if (MyHelper.SharedPickerController.SourceType == UIImagePickerControllerSourceType.Camera)
            {
                // Scaled to a fixed 1024 × 768, whatever the source's proportions.
                var transientImage = UIImage.LoadFromData(image).Scale(new CoreGraphics.CGSize(1024, 768));
                picName =
                  MyHelper.SharedPickerController.SaveToDocuments(transientImage);
                _pictureCell.AddImage(picName);
            }
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
