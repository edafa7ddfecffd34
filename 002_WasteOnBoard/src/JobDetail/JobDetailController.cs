using System;
using System.Collections.Generic;
using System.Linq;
using EventKit;
using EventKitUI;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Instruction;
using Dalvaria.WasteOnBoard.Util.WeighingDevice;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.JobDetail.Attachment;
using WasteOnBoard.JobDetail.MiscCharge;
using WasteOnBoard.Tip;
using CGPoint = CoreGraphics.CGPoint;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
    /// <summary>
    /// The registered name binds this controller to the Objective-C runtime and its interface
    /// files, so it must stay unchanged.
    /// </summary>
    [Register("JobDetailController")]
    public class JobDetailController : UIViewController
    {
        private class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
        {
        }

        #region Constants

        private const string LogSource = "JobDetailView";
        private static readonly UIImage ImageError;

        #endregion

        #region Fields

        private PictureViewController _pictureSection;
        private UIPopoverController _popOver;

        private MyCardsView _cardsView;
        private HeaderView _headerView;
        private SignatureCell _signatureCell;
        private ContainerRegistrationModel _containerRegistrationModel;
        private PickupBinViewController _regPickupCell;
        private PaymentDetailsCell _paymentDetailsCell;
        private GenericSectionCell _containerPickupSection;

        private GenericSectionCell _checkListSection;
        private GenericSectionCell _onlineAttachmentsSection;
        private GenericSectionCell _exchangeSection;
        private GenericSectionCell _containerDeliverySection;
        private GenericSectionCell _dumpLocationSection;
        private GenericSectionCell _regPickupSection;
        private GenericSectionCell _reportContainerSection;
        private GenericSectionCell _extraWasteSection;
        private GenericSectionCell _regBinTrackingSection;
        private GenericSectionCell _alterRefSection;
        private GenericSectionCell _gullySection;

        private UIButton _btnMap, _btnCalendar, _btnCopy;

        // Toolbar items
        private UIButton _btnNav, _btnNext, _btnPrev;
        /// <summary>
        /// Bar button items wrap the toolbar buttons above and are built once. _navButtonsInited
        /// records whether that has happened.
        /// </summary>
        private UIBarButtonItem _btnNavBar, _btnNextBar, _btnPrevBar;

        private bool _instructionIsShown;

        private WasteDisposalInformation _disposalInformation;

        private Scale _currentScale;
        private Session _session;
        private bool _navButtonsInited;

        /// <summary>
        /// Raised to ask the owner to show the map. Subscribers must be attached before the map
        /// button is used.
        /// </summary>
        public event EventHandler NavigateToMap;

        #endregion

        #region Constructors

        public JobDetailController()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only from outside. This is a separate property from UIKit's ParentViewController
        /// and holds whatever the caller assigns.
        /// </summary>
        public UIViewController Parent { private get; set; }

        private WasteDisposalInformation WasteInformation
        {
            set
            {

            }
        }

        /// <summary>
        /// Callers assign this callback but cannot read it back. The controller calls it when the
        /// job list needs refreshing.
        /// </summary>
        public Action RefreshJobList { set; private get; }

        public Job Job
        {
            set
            {
            }
        }

        private void HandleRelatedJobsStatusChanged(object sender, EventArgs e)
        {
        }

        private void HandleOnlineAttachmentListStatusChanged(object sender, EventArgs e)
        {
        }

        private void ShowMap(object sender, EventArgs e)
        {
        }

        public Session Session
        {
            set
            {
                _session = value;
            }
        }

        private void HandleSessionJobRemoteUpdateRequested(object sender, EventArgs e)
        {
        }

        private void HandleSessionTotalWeightInKgChanged(object sender, EventArgs e)
        {
        }

        private void HandleSessionTipRecordsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
        }

        /// <summary>
        /// Returns a constant false, so any check on it takes the same branch every time.
        /// </summary>
        private bool ShowContentMaterial
        {
            get
            {
                return false; 
            }
        }

        /// <summary>
        /// Constant false, like the other Show flags in this group.
        /// </summary>
        private bool ShowBinSerialTracking
        {
            get
            {
                return false;
            }
        }

        private bool ShowBinTrackingDelivery
        {
            get
            {
                return false;
            }
        }

        private bool ShowBinTrackingRemoval
        {
            get
            {
                return false;
            }
        }

        private void HandleSessionJobsItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
        }

        #endregion

        #region View Events

        public override void ViewDidAppear(bool animated)
        {
            WireUpScaleDevice();
        }

        public override void ViewDidDisappear(bool animated)
        {
            UnwireScaleDevice();
        }

        public override void DidRotate(UIInterfaceOrientation fromInterfaceOrientation)
        {
        }

        public override void ViewDidLoad()
        {
        }

        #endregion

        #region Target Actions

        /// <summary>
        /// Follows the device's scale (a new one after a reset): its weights go to the job in
        /// progress and its state changes show on the view.
        /// </summary>
        private void WireUpScaleDevice()
        {
            Scale scale = Device.ScaleDevice;
            if (scale == _currentScale)
                return;
            UnwireScaleDevice();
            _currentScale = scale;
            if (scale == null)
                return;
            scale.StatusChanged += HandleScaleStatusChanged;
            scale.WeightAdded += HandleScaleDeviceWeightAdded;
            scale.WeightSubtracted += HandleScaleDeviceWeightSubtraced;
            scale.WeightUpdated += HandleScaleDeviceWeightUpdated;
        }

        private void UnwireScaleDevice()
        {
            if (_currentScale == null)
                return;
            _currentScale.StatusChanged -= HandleScaleStatusChanged;
            _currentScale.WeightAdded -= HandleScaleDeviceWeightAdded;
            _currentScale.WeightSubtracted -= HandleScaleDeviceWeightSubtraced;
            _currentScale.WeightUpdated -= HandleScaleDeviceWeightUpdated;
            _currentScale = null;
        }

        protected override void Dispose(bool disposing)
        {
            UnwireScaleDevice();
            base.Dispose(disposing);
        }

        private void HandleScaleStatusChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void HandleScaleDeviceWeightAdded(object sender, WeightUpdatedEventArgs e)
        {
            AddScaleWeight(e.Weight.Weight);
        }

        /// <summary>
        /// A weight taken off is added as its negative.
        /// </summary>
        private void HandleScaleDeviceWeightSubtraced(object sender, WeightUpdatedEventArgs e)
        {
            AddScaleWeight(-e.Weight.Weight);
        }

        private void HandleScaleDeviceWeightUpdated(object sender, WeightUpdatedEventArgs e)
        {
            AddScaleWeight(e.Weight.Weight);
        }

        /// <summary>
        /// The weight is added to the job in progress, which is kept, and the view is refreshed.
        /// </summary>
        private void AddScaleWeight(float weight)
        {
            InvokeOnMainThread(() =>
            {
                Job job = _session?.JobInProgress;
                if (job == null)
                    return;
                _session.Jobs.AddWeight(weight, job);
                UpdateView();
            });
        }


        private void InitNavButtons()
        {
        }

        internal void NavToAddress()
        {
        }

        private void UpdateNavigationButtons()
        {
        }

        private void HandleTouchUpInsideNext(object sender, EventArgs e)
        {
        }

        private void HandleTouchUpInsidePrev(object sender, EventArgs e)
        {
        }

        private void HandleBtnCopyClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The event store and editor are kept in fields so that they stay alive while the event
        /// editor is on screen and its completion handler runs.
        /// </summary>
        private EKEventStore _eventStore;
        private EKEventEditViewController _eventEditor;

        private void HandleBtnCalendarClicked(object sender, EventArgs e)
        {
          
        }

        private void HandleEventEditorCompleted(object sender, EKEventEditEventArgs e)
        {
        }

        #endregion

        #region Private Methods

        private void HandleConfigsUpdated(object sender, EventArgs e)
        {
        }

        private void ChildUpdateView()
        {
        }

        public void UpdateView()
        {
        }

        private void UpdateWasteInformation()
        {
        }

        private void UpdateWasteInformationForDisposalEndDate()
        {
        }

        private void UpdateView(bool scrollToTop)
        {
        }


        /// <summary>
        /// Section fields are declared here, next to the update methods that create and refresh
        /// them, rather than in the Fields region.
        /// </summary>
        private GenericSectionCell _ebaSection;
        private GeneralInfoCell _generalInfoSection;

        private GenericSectionCell _sectionRelatedJobs;
        private SpentTimeCell _spentTimeCell;
        private GenericSectionCell _miscChargeSection;

        private GenericSectionCell _sectionCell;

        private GenericSectionCell _disposalInfo;
        private bool _dumpSectionEnable;

        private TipRecordEditorViewController2 _tipRecordEditor;

        private GenericSectionCell _jobInstructions;

        private GenericSectionCell _logSection;

        private void UpdateGullySection()
        {
        }

        private void AddNewGully()
        {

        }

        private void ShowGullyHistory()
        {

        }
        
        /// <summary>
        /// Appends three results to the job's instruction summary without clearing it first, so
        /// every call adds three more entries. All three share key "1" and identical instruction
        /// settings, so nothing here keeps keys unique. The third result never sets Result, so code
        /// that reads it must handle a result with no record.
        /// </summary>
        private void CreateInstructionTestData(Job mJob)
        {
            var fieldResult = new FieldResult
            {
                Field = new Instruction()
                {
                    BinId = 987,
                    ComplianceId = 12,
                    DirectionOfUse = "Attach container to forks from forks",
                    InitialDirectionOfUse = "Hello",
                    IsReadOnly = false
                },
                Key = "1",
                Result = new InstructionRecord() { Text = "After removal of disposable waste lift container off base breaking suction maintain horizontal plane, attach hooks. After replacement ensure locking ring mushrooms above top of base. Failure to do so will result in load shifting forwards. Maximum height for attachment to chains is 30cm."}
            };
            // The target list is used as is, so InstructionResultSummaryTicket and its Results
            // must already be non-null on the job passed in.
            mJob.InstructionResultSummaryTicket.Results.Add(fieldResult);

            var fieldResult2 = new FieldResult
            {
                Result =  new InstructionRecord() { Text = "200l/300l/360lPush base of container to ensure that latch is securely locked." },
                Field = new Instruction()
                {
                    BinId = 987,
                    ComplianceId = 12,
                    DirectionOfUse = "Attach container to forks from forks",
                    InitialDirectionOfUse = "Hello",
                    IsReadOnly = false
                },
                Key = "1",
                Completed = false,
            };
            mJob.InstructionResultSummaryTicket.Results.Add(fieldResult2);

             // Unlike the first two, this entry has only a field and no answered text.
             var fieldResult3 = new FieldResult
                {
                    Key = "1",
                    Field = new Instruction()
                    {
                        BinId = 987,
                        ComplianceId = 12,
                        DirectionOfUse = "Attach container to forks from forks",
                        InitialDirectionOfUse = "Hello",
                        IsReadOnly = false
                    },
                    Completed = false,
            };
            mJob.InstructionResultSummaryTicket.Results.Add(fieldResult3);
        }

        private void RemoveEnhancedWeightCells()
        {
        }

        private void CreateReferenceForEnhancedDisposalCard()
        {
        }

        private void CreateWeightTicketCell()
        {
        }

        private void InitJobOperationPanel()
        {
        }

        private void SetJobOperationStatus(OperationStatus status)
        {
        }

        private void UpdateJobOperationPanel()
        {
        }

        private void ShowJobOperationPanel(bool visible)
        {
        }

        private void NavigateToInstructionDetail(int position)
        {
        }

        private void AddInstruction()
        {
        }

        private void UpdateEbaInfo()
        {
        }



        /// <summary>
        /// Gesture recognizers are bound to the exported selector, not to the C# name. The C#
        /// method can be renamed freely, but changing the string breaks any recognizer or interface
        /// connection that targets "Ebaclick:".
        /// </summary>
        [Export("Ebaclick:")]
        public void HeaderClick(UITapGestureRecognizer sender)
        {
        }

        public void OnShowEBAReportClicked(object sender, EventArgs e)
        {
        }

        void RemoveCardSafely(UIView item)
        {

        }

        void AddCardSafely(UIView item)
        {
            
        }

        private void UpdateAlerts()
        {
        }

        private void UpdateGeneralInfo()
        {
        }

        private void UpdateRelatedJobs()
        {
        }

        private void UpdateOnlineAttachments()
        {
        }

        private void UpdateAlternateRef()
        {
        }

        private void UpdateSpentTime()
        {
        }

        private void UpdateCustomerSignature()
        {
        }

        private void UpdateContainerSubCards(IHierarchyCardItem section, ContainerPickupType type)
        {
        }

        private void UpdateExtraWaste()
        {
        }

        private void UpdateContainerExchange()
        {
        }

        private void UpdateReportContainer()
        {
        }

        private void UpdateContainerPickup()
        {
        }

        private void UpdateContainerDelivery()
        {
        }

        private void UpdatePaymentDetails()
        {

        }

        private void UpdateMiscCharges()
        {
           
        }

        private void OnAddMiscChargeClicked(object sender, EventArgs e)
        {
        }

        void HandleDeleteMisChargeItem(object sender, EventArgs e)
        {
            
        }

        private void UpdateChecklist()
        {
        }

        private void UpdateRegularPickupBin()
        {
        }

        private void HandleExtraServiceAdded(object sender, EventArgs e)
        {
        }

        void HandleDeleteExtraService(object sender, EventArgs e)
        {
        }

        private void UpdateRegularBinTracking()
        {
        }

        private void HandleDeleteRegularBinItem(object sender, EventArgs e)
        {
        }

        private void HandleAddRegularBinItem(object sender, EventArgs e)
        {
       
        }

        private void UpdateBulkBinTracking()
        {
        }

        private void UpdateDeliveryRemovalModeTracking()
        {
        }

        private void UpdateHybridModeBinDelivery(BulkJob job)
        {
        }

        private void HandleDeleteDeliveredBin(object sender, EventArgs e)
        {
            
        }

        private void HandleDeleteRemovedBin(object sender, EventArgs e)
        {
        }

        private void OnAddBinDeliveryButtonClicked(object sender, EventArgs e)
        {
        }

        private void OnAddBinRemovalButtonClicked(object sender, EventArgs e)
        {
        }

        private void UpdateEnhancedLocationCell(IReadOnlyCollection<TipSite> sites)
        {
           
        }

        private void UpdateDisposalInformation(bool remove)
        {
        }


        private void OnDumpInformationSectionEnable(bool enabled)
        {
        }

        private void ShowTipSiteSelector(IReadOnlyCollection<TipSite> sites)
        {
        }

        private void UpdateSelectedTipSite(TipSite site)
        {
        }

        private void UpdateTipRecord()
        {
        }

        private void OnAddTipRecord(object sender, EventArgs e)
        {
        }

        private void TiprecordEditorWasteDisposalUpdated(object sender, EventArgs e)
        {
        }

        private void UpdatePictures()
        {
        }

        private void HandleJobLogUpdated(object sender, EventArgs e)
        {
        }

        private void ContainersUpdated()
        {
        }

        private void UpdateJobInstructions()
        {
        }

        private void UpdateLogs()
        {
        }

        private void OnAddAttachmentButtonClicked(object sender, EventArgs e)
        {
        }

        private void ShowNoteEditorInPopOver(UIView button)
        {
        }

        private void ShowNoteEditorInNavigation()
        {
        }

        private void DismissPopOverOrModalView()
        {

        }

        #endregion

        #region Designer Outlets

        /// <summary>
        /// These outlets are filled from the interface file and must keep names that match its
        /// connections.
        /// </summary>
        [Outlet]
        UIButton btnAcceptOperation { get; set; }

        [Outlet]
        UIButton btnRejectOperation { get; set; }

        [Outlet]
        UILabel labJobOperationPrompt { get; set; }

        [Outlet]
        UIView viewJobOperation { get; set; }

        [Outlet]
        UIView viewJobOperationInnerView { get; set; }

        /// <summary>
        /// Designer outlets are released here when the controller is disposed, so nothing should
        /// use them afterwards.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
        }

        #endregion
    }
}
