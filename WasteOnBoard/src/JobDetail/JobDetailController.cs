/*
 * Shows one job as a stack of cards in a MyCardsView: a header, then sections that the Update
 * methods add, in a fixed order, on every refresh. Setting Session and Job moves event
 * subscriptions from the old objects to the new ones. Those events, the header's JobChanged and
 * the scale's events all end in UpdateView on the main thread. UpdateView clears every card and
 * re-adds only those that the job's data and the configuration call for, reusing section objects
 * kept in fields. Only one instance at a time follows the device scale, and its weights go to the
 * session's job in progress. Session should be set before Job, because the Job setter reaches the
 * session.
 */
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
        /// <summary>
        /// Attachment cells are cached by attachment, so a refresh reuses a cell and its status
        /// subscription instead of loading a new one from the nib.
        /// </summary>
        private readonly Dictionary<OnlineAttachment, WasteOnBoard.Attachment.OnlineAttachmentCell> _onlineAttachmentCells = new Dictionary<OnlineAttachment, WasteOnBoard.Attachment.OnlineAttachmentCell>();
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
        private UIBarButtonItem _btnNavBar, _btnNextBar, _btnPrevBar;

        private bool _instructionIsShown;

        private WasteDisposalInformation _disposalInformation;

        private Scale _currentScale;
        private Session _session;
        /// <summary>
        /// InitNavButtons runs only once; until it has run, UpdateNavigationButtons leaves the
        /// buttons alone.
        /// </summary>
        private bool _navButtonsInited;

        public event EventHandler NavigateToMap;

        #endregion

        #region Constructors

        public JobDetailController()
        {
            Title = TextConstants.GetText("Job detail");
        }

        #endregion

        #region Properties

        public UIViewController Parent { private get; set; }

        /// <summary>
        /// Only a setter. When the header does not exist yet, ViewDidLoad later hands it the stored
        /// value.
        /// </summary>
        private WasteDisposalInformation WasteInformation
        {
            set
            {
                _disposalInformation = value;
                if (_headerView != null)
                    _headerView.WasteInformation = value;
            }
        }

        public Action RefreshJobList { set; private get; }

        private Job _job;

        /// <summary>
        /// The job shown. Its changes (related jobs, attachments, log) refresh the view; a job no
        /// longer shown is let go.
        /// </summary>
        public Job Job
        {
            set
            {
                // Assigning the job already shown returns early: nothing is fetched again and the
                // view does not scroll back to the top.
                if (_job == value)
                    return;
                if (_job != null)
                {
                    _job.RelatedJobsStatusChanged -= HandleRelatedJobsStatusChanged;
                    _job.OnlineAttachments.StatusChanged -= HandleOnlineAttachmentListStatusChanged;
                    _job.Logs.CollectionUpdated -= HandleJobLogUpdated;
                }
                _job = value;
                if (_job != null)
                {
                    _job.RelatedJobsStatusChanged += HandleRelatedJobsStatusChanged;
                    _job.OnlineAttachments.StatusChanged += HandleOnlineAttachmentListStatusChanged;
                    _job.Logs.CollectionUpdated += HandleJobLogUpdated;
                    // Without a session, the subscriptions are still made, but related jobs and
                    // attachments are not requested.
                    _session?.GetRelatedJobsAsync(_job, null);
                    _session?.GetOnlineAttachmentListAsync(_job, null);
                }
                // The disposal information is rebuilt on every job change, with the first tip site
                // as its location. For a null job, both Job and location are null.
                WasteInformation = new WasteDisposalInformation(_session) { Job = _job, WasteDisposalType = WasteDisposalType.Job, WasteDisposalLocation = _job?.Extra?.TipSites?.FirstOrDefault() };
                // Passing true scrolls the rebuilt cards back to the top for the newly shown job.
                UpdateView(true);
            }
        }

        private void HandleRelatedJobsStatusChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void HandleOnlineAttachmentListStatusChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void ShowMap(object sender, EventArgs e)
        {
            NavigateToMap?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The session whose jobs are shown; its job, weight, tip record and configuration changes
        /// refresh the view.
        /// </summary>
        public Session Session
        {
            set
            {
                if (_session != null)
                {
                    _session.Jobs.ItemPropertyUpdated -= HandleSessionJobsItemPropertyUpdated;
                    _session.JobRemoteUpdateRequested -= HandleSessionJobRemoteUpdateRequested;
                    _session.TotalWeightInKgChanged -= HandleSessionTotalWeightInKgChanged;
                    _session.TipRecords.CollectionUpdated -= HandleSessionTipRecordsCollectionUpdated;
                    _session.Updated -= HandleConfigsUpdated;
                }
                _session = value;
                if (_session != null)
                {
                    _session.Jobs.ItemPropertyUpdated += HandleSessionJobsItemPropertyUpdated;
                    _session.JobRemoteUpdateRequested += HandleSessionJobRemoteUpdateRequested;
                    _session.TotalWeightInKgChanged += HandleSessionTotalWeightInKgChanged;
                    _session.TipRecords.CollectionUpdated += HandleSessionTipRecordsCollectionUpdated;
                    _session.Updated += HandleConfigsUpdated;
                }
                if (_headerView != null)
                    _headerView.Session = value;
            }
        }

        private void HandleSessionJobRemoteUpdateRequested(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void HandleSessionTotalWeightInKgChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void HandleSessionTipRecordsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private bool ShowContentMaterial
        {
            get
            {
                return false; 
            }
        }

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

        /// <summary>
        /// Session-wide job events come for every job; only the one shown refreshes the view.
        /// </summary>
        private void HandleSessionJobsItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            // The reference comparison also lets a non-job item through as null, but only when no
            // job is shown, and then UpdateView returns at once.
            if (e.Item as Job == _job)
                InvokeOnMainThread(UpdateView);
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
            base.DidRotate(fromInterfaceOrientation);
            // After rotation, the card view is resized to the new bounds before the cards are
            // rebuilt.
            _cardsView.Frame = View.Bounds;
            UpdateView();
        }

        /// <summary>
        /// The job's cards fill the view behind the operation panel; the header with the job's
        /// operations comes from its nib.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The cards are spaced 10 points apart.
            _cardsView = new MyCardsView(View.Bounds) { ItemSpace = 10 };
            View.AddSubview(_cardsView);
            // Sending the cards to the back keeps the operation panel from the nib above them.
            View.SendSubviewToBack(_cardsView);

            // The header is the first HeaderView among the nib's top-level objects; First throws
            // if the nib has none.
            _headerView = UINib.FromName("HeaderView", null).Instantiate(null, null).OfType<HeaderView>().First();
            // When no job has been set yet, the header gets disposal information for the session
            // with no job.
            _headerView.WasteInformation = _disposalInformation ?? new WasteDisposalInformation(_session);
            _headerView.Session = _session;
            // The lambda reads RefreshJobList when it is called, so an action assigned after the
            // view loads still runs.
            _headerView.RefreshJobList = () => RefreshJobList?.Invoke();
            _headerView.JobChanged += (sender, e) => UpdateView();

            InitNavButtons();
            InitJobOperationPanel();
            // ViewDidAppear wires again later; that second call returns early when the scale has
            // not changed.
            WireUpScaleDevice();
            UpdateView(true);
        }

        #endregion

        #region Target Actions

        /// <summary>
        /// The detail that follows the scale: the one shown last, so that a weight is added once.
        /// </summary>
        private static JobDetailController s_scaleFollower;

        /// <summary>
        /// Follows the device's scale (a new one after a reset) in place of the detail shown before:
        /// its weights go to the job in progress and its state changes show on the view.
        /// </summary>
        private void WireUpScaleDevice()
        {
            // Example: detail A follows the scale when detail B appears. B calls A's
            // UnwireScaleDevice, which removes A's handlers and clears the static field, and then
            // B becomes the follower.
            if (s_scaleFollower != this)
                s_scaleFollower?.UnwireScaleDevice();
            s_scaleFollower = this;
            Scale scale = Device.ScaleDevice;
            // Same scale as before: returning here keeps repeated calls from adding the handlers a
            // second time.
            if (scale == _currentScale)
                return;
            // A different scale, or none, replaces the old one, so the old scale's handlers are
            // removed first.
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
            // The static field is cleared only when this instance is the follower, so unwiring
            // another detail leaves the current follower in place.
            if (s_scaleFollower == this)
                s_scaleFollower = null;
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
            // Unwiring on dispose keeps the static field and the scale's events from pointing at a
            // disposed controller.
            UnwireScaleDevice();
            if (disposing)
                ReleaseDesignerOutlets();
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
            // The job in progress is read on the main thread when the block runs, not when the
            // scale raised the event. With no job in progress, the weight is dropped.
            InvokeOnMainThread(() =>
            {
                Job job = _session?.JobInProgress;
                if (job == null)
                    return;
                _session.Jobs.AddWeight(weight, job);
                UpdateView();
            });
        }


        private static UIButton NavButton(string title, EventHandler touched)
        {
            var button = new UIButton(UIButtonType.System);
            // Each navigation button is 90 by 38 points, with a localized title.
            button.Frame = new CoreGraphics.CGRect(0, 0, 90, 38);
            button.SetTitle(TextConstants.GetText(title), UIControlState.Normal);
            button.TouchUpInside += touched;
            return button;
        }

        /// <summary>
        /// Previous, next and navigate go on the right of the navigation bar; map, calendar and
        /// copy on the left, after the back button.
        /// </summary>
        private void InitNavButtons()
        {
            if (_navButtonsInited)
                return;
            _btnPrev = NavButton("Previous", HandleTouchUpInsidePrev);
            _btnNext = NavButton("Next", HandleTouchUpInsideNext);
            _btnNav = NavButton("Navigate", (sender, e) => NavToAddress());
            _btnMap = NavButton("Map", ShowMap);
            _btnCalendar = NavButton("Calendar", HandleBtnCalendarClicked);
            _btnCopy = NavButton("Copy", HandleBtnCopyClicked);
            _btnPrevBar = new UIBarButtonItem(_btnPrev);
            _btnNextBar = new UIBarButtonItem(_btnNext);
            _btnNavBar = new UIBarButtonItem(_btnNav);
            // The first right item is placed rightmost, so from the right the order is Next,
            // Previous, Navigate.
            NavigationItem.RightBarButtonItems = new[] { _btnNextBar, _btnPrevBar, _btnNavBar };
            NavigationItem.LeftBarButtonItems = new[] { new UIBarButtonItem(_btnMap), new UIBarButtonItem(_btnCalendar), new UIBarButtonItem(_btnCopy) };
            // pushed over the job list (a phone), the way back to it stays beside them
            NavigationItem.LeftItemsSupplementBackButton = true;
            _navButtonsInited = true;
        }

        /// <summary>
        /// Opens the navigation app at the job's address.
        /// </summary>
        internal void NavToAddress()
        {
            if (_job != null)
                NavigationAppDorbeno.Start(_job.GeoLatitude, _job.GeoLongitude, _job.CustAddress1);
        }

        private void UpdateNavigationButtons()
        {
            // Without the buttons, a job or a session there is nothing to enable or disable.
            if (!_navButtonsInited || _job == null || _session == null)
                return;
            int startedNotCompleted;
            _btnNext.Enabled = _session.Jobs.NextJobOf(_job) != null;
            _btnPrev.Enabled = _session.Jobs.PreviousJobOf(_job, out startedNotCompleted) != null;
            // Navigate is enabled only when the job has a valid address, and Copy only when the
            // job allows copying.
            _btnNav.Enabled = _job.HasValidAddress();
            _btnCopy.Enabled = _job.AllowCopy;
        }

        /// <summary>
        /// Shows the job's next one (the next unfinished job) and selects it in the list.
        /// </summary>
        private void HandleTouchUpInsideNext(object sender, EventArgs e)
        {
            ShowJob(_session.Jobs.NextJobOf(_job));
        }

        private void HandleTouchUpInsidePrev(object sender, EventArgs e)
        {
            int startedNotCompleted;
            ShowJob(_session.Jobs.PreviousJobOf(_job, out startedNotCompleted));
        }

        private void ShowJob(Job job)
        {
            if (job == null)
                return;
            // The session's selected job changes first; then the Job setter resubscribes, fetches
            // and rebuilds the view scrolled to the top. A null job from Next or Previous changes
            // nothing.
            _session.SelectedJob = job;
            Job = job;
        }

        /// <summary>
        /// Opens the add-job form filled from this job, to add a copy of it.
        /// </summary>
        private void HandleBtnCopyClicked(object sender, EventArgs e)
        {
            JobList.JobListViewController.DoAddJob(this, _session, _job);
        }

        private EKEventStore _eventStore;
        private EKEventEditViewController _eventEditor;

        /// <summary>
        /// Offers the job's visit as a calendar event, in the system's event editor.
        /// </summary>
        private void HandleBtnCalendarClicked(object sender, EventArgs e)
        {
            // The event store is created on the first tap and reused after that.
            if (_eventStore == null)
                _eventStore = new EKEventStore();
            // The access callback is moved to the main thread, because it presents an alert or the
            // editor.
            _eventStore.RequestAccess(EKEntityType.Event, (granted, error) => InvokeOnMainThread(() =>
            {
                if (!granted)
                {
                    AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Calendar"), TextConstants.GetText("No access to the calendar: the job cannot be added to it."), TextConstants.GetText(TextConstants.Label.Done));
                    return;
                }
                // A job with no scheduled start uses the current time, converted to local time.
                var start = (_job.ScheduledStartTime ?? DateTime.Now).ToLocalTime();
                var calendarEvent = EKEvent.FromStore(_eventStore);
                calendarEvent.Title = _job.CustName + " " + _job.CustAddress1;
                calendarEvent.StartDate = (NSDate)start;
                // With no scheduled end, the event lasts one hour. Example: a start of 09:00 gives
                // an end of 10:00.
                calendarEvent.EndDate = (NSDate)(_job.ScheduledEndTime ?? start.AddHours(1));
                // The editor is kept in a field, so the completion handler can unhook and dismiss
                // it.
                _eventEditor = new EKEventEditViewController { EventStore = _eventStore, Event = calendarEvent };
                _eventEditor.Completed += HandleEventEditorCompleted;
                PresentViewController(_eventEditor, true, null);
            }));
        }

        private void HandleEventEditorCompleted(object sender, EKEventEditEventArgs e)
        {
            // The handler is removed and the field cleared, so the next calendar tap starts from a
            // fresh editor.
            _eventEditor.Completed -= HandleEventEditorCompleted;
            _eventEditor.DismissViewController(true, null);
            _eventEditor = null;
        }

        #endregion

        #region Private Methods

        private void HandleConfigsUpdated(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        /// <summary>
        /// The cards that show their own data redraw it.
        /// </summary>
        private void ChildUpdateView()
        {
            // Each card's view is redrawn if it is an IUpdatableView; otherwise the card itself
            // is, if it is one; cards that are neither are skipped.
            foreach (var card in _cardsView.Items)
                (card.CardView as IUpdatableView ?? card as IUpdatableView)?.UpdateView();
            _cardsView.Reload();
        }

        public void UpdateView()
        {
            UpdateView(false);
        }

        /// <summary>
        /// The job's disposal: the tip sites it is dumped at, for the disposal section.
        /// </summary>
        private void UpdateWasteInformation()
        {
            // A job with no Extra has no tip sites, which turns the disposal location off.
            var sites = _job.Extra?.TipSites;
            _dumpSectionEnable = sites != null && sites.Count > 0;
            if (_dumpSectionEnable)
                UpdateEnhancedLocationCell(sites);
            // With no sites, remove is true and the location card is taken off; otherwise the
            // card's taps are switched on or off.
            UpdateDisposalInformation(!_dumpSectionEnable);
        }

        private void UpdateWasteInformationForDisposalEndDate()
        {
            // The disposal's end time is set to now before the disposal sections are refreshed.
            if (_disposalInformation != null)
                _disposalInformation.EndDateTime = DateTime.Now;
            UpdateWasteInformation();
        }

        /// <summary>
        /// Builds the job's cards: its header with the operations, then each section its type,
        /// data and the configuration call for.
        /// </summary>
        private void UpdateView(bool scrollToTop)
        {
            // Before ViewDidLoad there are no cards, and without a job there is nothing to show;
            // ViewDidLoad's own UpdateView(true) builds the cards later.
            if (_job == null || _cardsView == null)
                return;
            // The title is the customer's name, or the job number when the name is empty.
            Title = string.IsNullOrEmpty(_job.CustName) ? _job.JobNumber : _job.CustName;
            _cardsView.BeginBatchUpdate();
            // Every refresh starts from no cards. A section whose condition now fails simply is
            // not added again, and its object stays in its field for later.
            _cardsView.RemoveAllCards();
            _headerView.Job = _job;
            // The header is always the first card; the calls that follow add their cards in this
            // order.
            AddCardSafely(_headerView);
            UpdateAlerts();
            UpdateGeneralInfo();
            UpdateRelatedJobs();
            UpdateOnlineAttachments();
            UpdateAlternateRef();
            UpdateSpentTime();
            UpdateCustomerSignature();
            UpdatePaymentDetails();
            UpdateEbaInfo();
            UpdateContainerExchange();
            UpdateContainerDelivery();
            UpdateContainerPickup();
            UpdateReportContainer();
            UpdateExtraWaste();
            UpdateMiscCharges();
            UpdateChecklist();
            UpdateRegularPickupBin();
            UpdateRegularBinTracking();
            UpdateBulkBinTracking();
            UpdateGullySection();
            UpdateWasteInformation();
            UpdateTipRecord();
            CreateWeightTicketCell();
            UpdatePictures();
            UpdateJobInstructions();
            UpdateLogs();
            _cardsView.EndBatchUpdate();
            // Child views redraw after the batch ends, so they work on the final set of cards.
            ChildUpdateView();
            UpdateNavigationButtons();
            UpdateJobOperationPanel();
            if (scrollToTop)
                _cardsView.ScrollToTop(0);
        }

        /// <summary>
        /// A section made once, refilled with lines of text (each its own sub card) and shown.
        /// </summary>
        private GenericSectionCell ShowSection(ref GenericSectionCell section, string title, IEnumerable<string> lines)
        {
            // Each section is created once, with its localized title, and reused by every later
            // refresh.
            if (section == null)
                section = new GenericSectionCell(TextConstants.GetText(title));
            section.RemoveAllSubItems();
            // Null or empty lines get no sub card. Example: { "A", null, "" } gives one label.
            foreach (var line in lines.Where(l => !string.IsNullOrEmpty(l)))
                section.AddSubItem(new CardItemWrapper(new UILabel(new CoreGraphics.CGRect(0, 0, 300, 25)) { Text = line }));
            // The detail is cleared, so a section last shown with a detail doesn't keep it when it
            // is refilled with lines.
            section.Detail = null;
            section.UpdateView();
            AddCardSafely(section);
            return section;
        }

        /// <summary>
        /// A section that shows one value.
        /// </summary>
        private GenericSectionCell ShowSection(ref GenericSectionCell section, string title, string detail)
        {
            // The section is emptied of lines and added as a card; then its detail is set and it
            // is redrawn again to show the detail.
            ShowSection(ref section, title, new string[0]);
            section.Detail = detail;
            section.UpdateView();
            return section;
        }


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

        private GenericSectionCell _alertsSection;

        /// <summary>
        /// With gully cleaning on or a gully to clean on the job, the job's gully section: the last
        /// gully reported, or a card per gully of the job (cleaned or not, the reasons), each change
        /// reported; a tap opens the history.
        /// </summary>
        private void UpdateGullySection()
        {
            var gullies = _job.Gullies ?? new List<Dalvaria.WasteOnBoard.Model.Gully.Gully>();
            // The section is left out only when the configuration does not allow gullies (a
            // missing configuration counts as not allowed) and the job has no gullies.
            if (_session.Configuration?.AllowGully != true && gullies.Count == 0)
                return;
            var gully = _session.Gully;
            // The detail is the session's last reported gully. Example: gully 12 with IsCleaned
            // true reads "12: Cleaned"; IsCleaned null or false reads "Not cleaned".
            ShowSection(ref _gullySection, "Gullies", gully == null ? TextConstants.GetText("No gully reported") : gully.Id + ": " + TextConstants.GetText(gully.IsCleaned == true ? "Cleaned" : "Not cleaned"));
            foreach (var jobGully in gullies)
            {
                // A new cell is loaded from the nib for each gully on every refresh, because
                // ShowSection has just removed the old sub cards.
                var card = WasteOnBoard.Gully.GullyCleaningCell.Nib.Instantiate(null, null).OfType<WasteOnBoard.Gully.GullyCleaningCell>().First();
                // The cell can be edited only while the job can be completed or failed.
                card.Enable = _job.AllowCompleteOrFail;
                card.Gully = jobGully;
                // The closure captures this gully, so each cell reports its own gully to the
                // session.
                card.CardItemUpdated += (sender, e) => _session.ReportGully(jobGully);
                _gullySection.AddSubItem(new CardItemWrapper(card));
            }
            _gullySection.UpdateView();
            // The section object outlives refreshes, so the tap recognizer is added only while it
            // has none; otherwise taps would stack up and open several histories.
            if (_gullySection.GestureRecognizers.Any() == false)
                _gullySection.AddGestureRecognizer(new UITapGestureRecognizer(r => ShowGullyHistory()));
        }

        /// <summary>
        /// A gully found at the job is reported, to be marked cleaned or not.
        /// </summary>
        private void AddNewGully()
        {
            _session.ReportGully(new Dalvaria.WasteOnBoard.Model.Gully.Gully(_job));
            UpdateView();
        }

        private void ShowGullyHistory()
        {
            PresentViewController(new UINavigationController(new WasteOnBoard.Gully.GullyHistoryTableViewController { Job = _job, Session = _session }), true, null);
        }
        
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
            RemoveCardSafely(_sectionCell);
        }

        /// <summary>
        /// The disposal the job's weights belong to refers to the job.
        /// </summary>
        private void CreateReferenceForEnhancedDisposalCard()
        {
            if (_disposalInformation != null)
                _disposalInformation.Job = _job;
        }

        /// <summary>
        /// The weights section: the job's weight (from the scale or typed), the run's total and the
        /// scale's connection.
        /// </summary>
        private void CreateWeightTicketCell()
        {
            var scale = Device.ScaleDevice;
            // The weights section is taken off only when the job weighs 0, is not a mixed pickup
            // bin job and no scale is connected. Example: 0 kg on a PickupBin job with a scale
            // connected still shows it.
            if (_job.WeightInKg == 0 && _job.Category != JobCategory.MixedPickupBin && scale == null)
            {
                RemoveEnhancedWeightCells();
                return;
            }
            CreateReferenceForEnhancedDisposalCard();
            // Weights use "0.##": 12.5 shows as 12.5, 12 as 12, and 12.345 as 12.35. The scale
            // line is null without a scale, and the ticket line is null without a ticket number;
            // ShowSection drops both.
            ShowSection(ref _sectionCell, "Weights", new[] {
                TextConstants.GetText("Job") + ": " + _job.WeightInKg.ToString("0.##") + " kg",
                TextConstants.GetText("Total") + ": " + _session.TotalWeightInKgFormatted,
                scale == null ? null : TextConstants.GetText("Scale") + ": " + TextConstants.GetText(scale.DataProvider.Status.ToString()),
                string.IsNullOrEmpty(_disposalInformation?.WeighTicketNumber) ? null : TextConstants.GetText("Ticket") + ": " + _disposalInformation.WeighTicketNumber });
        }

        /// <summary>
        /// The dispatcher's change of the job waits on the panel for the driver's answer.
        /// </summary>
        private void InitJobOperationPanel()
        {
            btnAcceptOperation.SetTitle(TextConstants.GetText("Accept"), UIControlState.Normal);
            btnRejectOperation.SetTitle(TextConstants.GetText("Reject"), UIControlState.Normal);
            // The prompt type is read at tap time: an Acknowledge prompt answers Acknowledged, and
            // any other answers Accepted.
            btnAcceptOperation.TouchUpInside += (sender, e) => AnswerJobOperation(_job.LastOperation.PromptType == OperationPrompt.Acknowledge ? OperationDecision.Acknowledged : OperationDecision.Accepted);
            btnRejectOperation.TouchUpInside += (sender, e) => AnswerJobOperation(OperationDecision.Rejected);
            // The panel starts hidden; UpdateJobOperationPanel shows it when the job has an
            // operation to answer.
            ShowJobOperationPanel(false);
        }

        /// <summary>
        /// The driver's answer goes with the operation to the session, which commits it.
        /// </summary>
        private void AnswerJobOperation(OperationDecision decision)
        {
            // The decision is set on the job's last operation before the session commits its job
            // operations.
            _job.LastOperation.Decision = decision;
            _session.CommitJobOperations();
            RefreshJobList?.Invoke();
            // The rebuild checks the panel again, which hides it once the job no longer has an
            // uncommitted remote update.
            UpdateView();
        }

        /// <summary>
        /// An answer that waits for the back office can't be given again; an error can be answered anew.
        /// </summary>
        private void SetJobOperationStatus(OperationStatus status)
        {
            // The buttons are disabled only when the status is Pending and the job still has a
            // pending operation. Example: Pending with no pending operation leaves them enabled.
            var open = status != OperationStatus.Pending || !_job.HasPendingOperation;
            btnAcceptOperation.Enabled = btnRejectOperation.Enabled = open;
            if (status == OperationStatus.Error)
                labJobOperationPrompt.Text += " " + TextConstants.GetText("The answer could not be sent.");
        }

        private void UpdateJobOperationPanel()
        {
            var operation = _job?.LastOperation;
            // The panel stays hidden when the job has no operation, has no uncommitted remote
            // update, or the operation asks for no answer.
            if (operation == null || !_job.HasRemoteUpdateNotCommitted || operation.PromptType == OperationPrompt.None)
            {
                ShowJobOperationPanel(false);
                return;
            }
            labJobOperationPrompt.Text = TextConstants.GetText(operation.Action == OperationAction.Add ? "The dispatcher added this job."
                : operation.Action == OperationAction.Remove ? "The dispatcher removed this job." : "The dispatcher changed this job.");
            // An acknowledge prompt shows only the accept button, since there is nothing to
            // reject.
            btnRejectOperation.Hidden = operation.PromptType == OperationPrompt.Acknowledge;
            SetJobOperationStatus(operation.Status);
            ShowJobOperationPanel(true);
        }

        private void ShowJobOperationPanel(bool visible)
        {
            viewJobOperation.Hidden = !visible;
            // The panel is brought to the front, over the cards.
            if (visible)
                View.BringSubviewToFront(viewJobOperation);
        }

        /// <summary>
        /// The instruction screen goes over the job in its navigation, which it pops when it is saved
        /// or deleted.
        /// </summary>
        private void NavigateToInstructionDetail(int position)
        {
            // The screen gets whether the job can be completed or failed, and UpdateView as its
            // callback, so it can refresh this view.
            var detail = new WasteOnBoard.DORBENO.JobDetail.Instruction.InstructionDetailViewController(_job.AllowCompleteOrFail)
            {
                Job = _job,
                Session = _session,
                PositionInstruction = position,
                UpdateParentView = UpdateView,
            };
            // This needs the controller to be inside a navigation controller.
            NavigationController.PushViewController(detail, true);
        }

        /// <summary>
        /// A new instruction is written in the instruction screen (position -1).
        /// </summary>
        private void AddInstruction()
        {
            NavigateToInstructionDetail(-1);
        }

        /// <summary>
        /// The job's transport document; tapping it shows the document.
        /// </summary>
        private void UpdateEbaInfo()
        {
            var document = _job.Extra?.EbaDocument;
            // A job with no Extra, or no transport document, gets no section.
            if (document == null)
                return;
            ShowSection(ref _ebaSection, "Transport document", document.ToString());
            // The tap recognizer is added once, for the same reason as in the gully section.
            if (_ebaSection.GestureRecognizers.Any() == false)
                _ebaSection.AddGestureRecognizer(new UITapGestureRecognizer(HeaderClick));
        }



        /// <summary>
        /// The Export attribute makes the method callable from Objective-C under that selector.
        /// </summary>
        [Export("Ebaclick:")]
        public void HeaderClick(UITapGestureRecognizer sender)
        {
            OnShowEBAReportClicked(sender, EventArgs.Empty);
        }

        public void OnShowEBAReportClicked(object sender, EventArgs e)
        {
            WasteOnBoard.Helper.JobProcessHelper.ShowTransportDocument(_job, _session, null);
        }

        void RemoveCardSafely(UIView item)
        {
            // A null view is ignored.
            if (item == null)
                return;
            InvokeOnMainThread(() =>
            {
                // The card is found by its view; a view that is not shown as a card is left alone.
                var card = _cardsView.Items.FirstOrDefault(c => c.CardView == item);
                if (card != null)
                    _cardsView.RemoveCard(card);
            });
        }

        /// <summary>
        /// Adds the view as the last card unless it is shown already; a card removed before is shown again.
        /// </summary>
        void AddCardSafely(UIView item)
        {
            InvokeOnMainThread(() =>
            {
                // The duplicate check compares each card's view, so a section added twice in one
                // refresh appears only once.
                if (_cardsView.Items.Any(c => c.CardView == item))
                    return;
                item.Hidden = false;
                // Views that are already card items are inserted as they are; any other view is
                // wrapped in a CardItemWrapper.
                _cardsView.InsertCard(_cardsView.Items.Count, item as ICardItem ?? new CardItemWrapper(item));
            });
        }

        /// <summary>
        /// The job's alerts, the dispatcher's alert lines among them.
        /// </summary>
        private void UpdateAlerts()
        {
            // The lines are the messages of the job's alerts, followed by Alert1 and Alert2, with
            // empty ones dropped. Example: one alert "Gate code" plus Alert2 "Dog" gives two
            // lines.
            var alerts = (_job.Alerts ?? new List<Dalvaria.WasteOnBoard.Model.JobAlert>()).Select(a => a.Message).Concat(new[] { _job.Alert1, _job.Alert2 })
                .Where(a => !string.IsNullOrEmpty(a)).ToList();
            // An empty section is still shown when the job has an alert and the configuration asks
            // for empty alerts to be shown.
            if (alerts.Count > 0 || (_job.HasAlert && _session.Configuration?.ShowEmptyAlertsOnScreen == true))
                ShowSection(ref _alertsSection, "Alerts", alerts);
        }

        /// <summary>
        /// The customer, address, contact and service of the job, from its nib.
        /// </summary>
        private void UpdateGeneralInfo()
        {
            if (_generalInfoSection == null)
                _generalInfoSection = UINib.FromName("GeneralInfoCell", null).Instantiate(null, null).OfType<GeneralInfoCell>().First();
            // The cell is loaded from its nib once and given the current job on every refresh.
            _generalInfoSection.Job = _job;
            AddCardSafely(_generalInfoSection);
        }

        /// <summary>
        /// The jobs the back office links to this one, a line each (number, route, service, state);
        /// while there are none, how their fetching stands.
        /// </summary>
        private void UpdateRelatedJobs()
        {
            // While the related jobs' status is NotReady, there is no section at all.
            if (_job.RelatedJobsStatus == RemoteDataStatus.NotReady)
                return;
            if (_job.RelatedJobs == null || _job.RelatedJobs.Count == 0)
                ShowSection(ref _sectionRelatedJobs, "Related jobs", TextConstants.GetText(_job.RelatedJobsStatus.ToString()));
            else
                ShowSection(ref _sectionRelatedJobs, "Related jobs", _job.RelatedJobs.Select(r => string.Format("{0} {1} {2}: {3}",
                    r.JobNumber, r.RouteNumber, r.WasteTypeDesc, EnumDescriptionAttribute.TextOf(r.JobStatus))));
        }

        /// <summary>
        /// The attachments the back office keeps for the job, its customer, vehicle, route and company,
        /// a cell each (a tap on its file downloads and opens it); while there are none, how their
        /// listing stands.
        /// </summary>
        private void UpdateOnlineAttachments()
        {
            var attachments = _job.OnlineAttachments;
            // While the list is NotReady, there is no section.
            if (attachments.Status == RemoteDataStatus.NotReady)
                return;
            // The detail (the localized status text) is shown only when there are no attachments;
            // otherwise it is null and the cells are shown.
            ShowSection(ref _onlineAttachmentsSection, "Attachments", attachments.Items.Count == 0 ? TextConstants.GetText(attachments.Status.ToString()) : null);
            foreach (var attachment in attachments.Items)
            {
                WasteOnBoard.Attachment.OnlineAttachmentCell cell;
                if (!_onlineAttachmentCells.TryGetValue(attachment, out cell))
                {
                    // A new cell is given the session before its data, then cached, so the next
                    // refresh finds it.
                    cell = WasteOnBoard.Attachment.OnlineAttachmentCell.Nib.Instantiate(null, null).OfType<WasteOnBoard.Attachment.OnlineAttachmentCell>().First();
                    cell.Session = _session;
                    cell.Data = attachment;
                    _onlineAttachmentCells[attachment] = cell;
                }
                // A new wrapper is made on every refresh, because ShowSection has just cleared the
                // section's sub items.
                _onlineAttachmentsSection.AddSubItem(new CardItemWrapper(cell));
            }
            _onlineAttachmentsSection.UpdateView();
        }

        private void UpdateAlternateRef()
        {
            // A job with no alternate references gets no section; otherwise it shows one line for
            // each reference's value.
            if (_job.AlternateRef == null || _job.AlternateRef.Count == 0)
                return;
            ShowSection(ref _alterRefSection, "Alternate references", _job.AlternateRef.Select(r => r.Value));
        }

        /// <summary>
        /// The job's start, end and spent time, once it has been worked on.
        /// </summary>
        private void UpdateSpentTime()
        {
            // && binds tighter than ||: the card is left out when Extra is null, or when the job
            // is not started and no time has been spent. Example: not started with 5 minutes spent
            // still shows it.
            if (_job.Extra == null || _job.JobStatus == JobStatus.NotStarted && _job.Extra.ActualSpentTime == TimeSpan.Zero)
                return;
            if (_spentTimeCell == null)
                _spentTimeCell = UINib.FromName("SpentTimeCell", null).Instantiate(null, null).OfType<SpentTimeCell>().First();
            _spentTimeCell.Update(_session, _job);
            AddCardSafely(_spentTimeCell);
        }

        /// <summary>
        /// The customer's signature (its card, whose Sign opens the pad), asked for on the jobs
        /// that take payment or where the configuration asks for it.
        /// </summary>
        private void UpdateCustomerSignature()
        {
            // The signature card is shown for pickup bin and mixed pickup bin jobs, or when the
            // configuration asks for it.
            if (!ShowPayment && !Configs.ShowCustomerSignature)
                return;
            // The cell is the nib's first top-level object, loaded once; the cast throws if that
            // object is not a SignatureCell.
            if (_signatureCell == null)
                _signatureCell = (SignatureCell)SignatureCell.Nib.Instantiate(null, null)[0];
            _signatureCell.Session = _session;
            _signatureCell.Job = _job;
            AddCardSafely(_signatureCell);
        }

        private bool ShowPayment => _job.Category == JobCategory.PickupBin || _job.Category == JobCategory.MixedPickupBin;

        /// <summary>
        /// The containers of a container section: the job's container and how many are to be serviced.
        /// </summary>
        private void UpdateContainerSubCards(IHierarchyCardItem section, ContainerPickupType type)
        {
            var lines = new[] {
                string.IsNullOrEmpty(_job.ContainerNumber) ? null : TextConstants.GetText("Container") + ": " + _job.ContainerNumber,
                _job.ContainerDesc,
                _job.ContainersToService == 0 ? null : TextConstants.GetText("To service") + ": " + _job.ContainersToService,
                type == ContainerPickupType.Unknown ? null : TextConstants.GetText(type.ToString()),
            };
            // Iterating over a copy lets sub cards be removed while the loop runs; cards that
            // handle events unregister them first.
            foreach (var card in section.SubCards.ToList())
            {
                (card as ICardViewEvents)?.UnRegisterEvents();
                section.RemoveSubItem(card);
            }
            foreach (var line in lines.Where(l => !string.IsNullOrEmpty(l)))
                section.AddSubItem(new CardItemWrapper(new UILabel(new CoreGraphics.CGRect(0, 0, 300, 25)) { Text = line }));
            // A pickup or delivery registers each container to service with its number typed.
            if (type == ContainerPickupType.Pickup || type == ContainerPickupType.Delivery)
                for (int sequence = 1; sequence <= Math.Max(1, _job.ContainersToService); sequence++)
                    section.AddSubItem(new EnterContainerNumberViewController(sequence, type, _containerRegistrationModel, _session));
            (section as GenericSectionCell)?.UpdateView();
        }

        private void UpdateExtraWaste()
        {
            // The section is shown when the configuration enables extra waste or the job has
            // non-zero extra waste, in the "0.##" format.
            if (_session.Configuration?.EnableExtraWaste != true && _job.ExtraWaste == 0)
                return;
            ShowSection(ref _extraWasteSection, "Extra waste", _job.ExtraWaste.ToString("0.##"));
        }

        private void UpdateContainerExchange()
        {
            if (_job.ContainerRegistrationType != ContainerRegistrationType.ExchangePickupAndDelivery)
                return;
            // Unknown type: the exchange section shows the container lines without entry cards.
            UpdateContainerSubCards(ShowSection(ref _exchangeSection, "Container exchange", new string[0]), ContainerPickupType.Unknown);
            if (_exchangeSection.GestureRecognizers.Any() == false)
                _exchangeSection.AddGestureRecognizer(new UITapGestureRecognizer(r => ShowContainerExchange()));
        }

        /// <summary>
        /// The job's container exchange (its last, else a new one) opens over the job.
        /// </summary>
        private void ShowContainerExchange()
        {
            var exchange = _job.ContainerExchanges?.LastOrDefault();
            if (exchange == null)
                _job.ContainerExchanges = new List<ContainerExchange> { (exchange = new ContainerExchange(_job)) };
            NavigationController.PushViewController(new WasteOnBoard.DORBENO.Container.ContainerExchangeDetailViewController(_session) { Exchange = exchange }, true);
        }

        /// <summary>
        /// A container job without registration reports its container.
        /// </summary>
        private void UpdateReportContainer()
        {
            // && binds tighter than ||: the section is left out when the job has a registration
            // type, or has neither a container number nor a description.
            if (_job.ContainerRegistrationType != null || string.IsNullOrEmpty(_job.ContainerNumber) && string.IsNullOrEmpty(_job.ContainerDesc))
                return;
            UpdateContainerSubCards(ShowSection(ref _reportContainerSection, "Containers", new string[0]), ContainerPickupType.Unknown);
        }

        private void UpdateContainerPickup()
        {
            if (_job.ContainerRegistrationType != ContainerRegistrationType.PickUp)
                return;
            // The model is created once and shared by pickup and delivery. It gets the current
            // job, and the session is pointed at it, so the entry cards and the session work on
            // the same model.
            if (_containerRegistrationModel == null)
                _containerRegistrationModel = new ContainerRegistrationModel(_job);
            _containerRegistrationModel.Job = _job;
            _session.ContainerRegistration = _containerRegistrationModel;
            UpdateContainerSubCards(ShowSection(ref _containerPickupSection, "Container pickup", new string[0]), ContainerPickupType.Pickup);
        }

        private void UpdateContainerDelivery()
        {
            if (_job.ContainerRegistrationType != ContainerRegistrationType.Delivery)
                return;
            // Same shared model as for a pickup; the job is refreshed and the session pointed at
            // it before the entry cards are made.
            if (_containerRegistrationModel == null)
                _containerRegistrationModel = new ContainerRegistrationModel(_job);
            _containerRegistrationModel.Job = _job;
            _session.ContainerRegistration = _containerRegistrationModel;
            UpdateContainerSubCards(ShowSection(ref _containerDeliverySection, "Container delivery", new string[0]), ContainerPickupType.Delivery);
        }

        /// <summary>
        /// What the customer pays: the job's price, paid and due amounts (its card, whose Edit
        /// takes the payment on site), on the jobs that take payment or where the configuration
        /// shows it.
        /// </summary>
        private void UpdatePaymentDetails()
        {
            // Shown for pickup bin and mixed pickup bin jobs, or when the configuration shows
            // payment in the job detail.
            if (!ShowPayment && !Configs.ShowPaymentSignatureInJobDetail)
                return;
            if (_paymentDetailsCell == null)
                _paymentDetailsCell = (PaymentDetailsCell)PaymentDetailsCell.Nib.Instantiate(null, null)[0];
            _paymentDetailsCell.Session = _session;
            _paymentDetailsCell.Job = _job;
            AddCardSafely(_paymentDetailsCell);
        }

        /// <summary>
        /// The configuration is read from the ConfigManager instance on each access.
        /// </summary>
        private static Dalvaria.WasteOnBoard.Model.Config.ConfigBundle Configs => Dalvaria.WasteOnBoard.Model.Config.ConfigManager.Instance.Configs;

        /// <summary>
        /// The job's misc charges (shown where the configuration asks, else once there are some);
        /// while the job is worked on, the section's add button adds one.
        /// </summary>
        private void UpdateMiscCharges()
        {
            // The section is shown when the job has charges or the configuration shows misc
            // charges.
            if ((_job.MiscCharges == null || _job.MiscCharges.Count == 0) && !Configs.ShowMiscCharges)
                return;
            // Each line is the description and the total in "0.00": 12.5 shows as "12.50".
            ShowSection(ref _miscChargeSection, "Misc charges", (_job.MiscCharges ?? new List<Dalvaria.WasteOnBoard.Model.MiscCharge.MiscChargeItem>()).Select(c => c.Description + " " + c.TotalAmount.ToString("0.00")));
            ShowAddButton(_miscChargeSection, "btnAddMiscCharge", OnAddMiscChargeClicked);
        }

        /// <summary>
        /// A section's add button, on its right while the job is worked on.
        /// </summary>
        private void ShowAddButton(GenericSectionCell section, string name, EventHandler touched)
        {
            // The button and its handler are made once per section; later calls only show or hide
            // it.
            if (section.RightItem == null)
            {
                // The identifier given names the button for accessibility lookups.
                var button = new UIButton(UIButtonType.ContactAdd) { AccessibilityIdentifier = name };
                button.TouchUpInside += touched;
                section.RightItem = button;
            }
            section.RightItem.Hidden = !_job.AllowCompleteOrFail;
            section.UpdateView();
        }

        /// <summary>
        /// The editor fills a new charge; saved, the charge joins the job, which is kept (and the
        /// charge reported).
        /// </summary>
        private void OnAddMiscChargeClicked(object sender, EventArgs e)
        {
            var charge = new Dalvaria.WasteOnBoard.Model.MiscCharge.MiscChargeItem();
            var editor = new MiscChargeEditorController { Data = charge };
            var navigation = new UINavigationController(editor);
            // On save, the charge is added to the job and the job is saved before the editor is
            // dismissed and the cards are rebuilt.
            editor.Saved += (s, a) =>
            {
                _job.AddMiscCharge(charge);
                _session.SaveModifiedJob(_job);
                navigation.DismissViewController(true, null);
                UpdateView();
            };
            // On cancel, the editor is only dismissed, and the new charge is dropped.
            editor.Cancelled += (s, a) => navigation.DismissViewController(true, null);
            PresentViewController(navigation, true, null);
        }

        void HandleDeleteMisChargeItem(object sender, EventArgs e)
        {
            // The sender must be the charge itself; any other sender changes nothing.
            var item = sender as Dalvaria.WasteOnBoard.Model.MiscCharge.MiscChargeItem;
            if (item == null)
                return;
            _job.RemoveMiscCharge(item);
            _session.SaveModifiedJob(_job);
            UpdateView();
        }

        /// <summary>
        /// The customer's check list, an item a row that is ticked when done.
        /// </summary>
        private void UpdateChecklist()
        {
            if (_job.CheckList == null || _job.CheckList.Count == 0)
                return;
            ShowSection(ref _checkListSection, "Check list", new string[0]);
            foreach (var item in _job.CheckList)
                _checkListSection.AddSubItem(new CardItemWrapper(new CheckListCellView { CheckListItem = item }));
            _checkListSection.UpdateView();
        }

        /// <summary>
        /// The bins of a regular pickup: serviced against ordered, their weight and how full they were.
        /// </summary>
        private void UpdateRegularPickupBin()
        {
            // Only pickup bin jobs get this section, and not when the configuration disables
            // pickup on the job detail.
            if (_job.Category != JobCategory.PickupBin || _session.Configuration?.DisablePickUpOnJobDetail == true)
                return;
            // Example: 2 of 3 bins serviced at 45.5 kg and 80% full gives "Bins: 2 / 3", "Weight:
            // 45.5 kg" and "Full: 80%".
            ShowSection(ref _regPickupSection, "Pickup", new[] {
                TextConstants.GetText("Bins") + ": " + _job.ContainersServiced + " / " + _job.ContainersToService,
                TextConstants.GetText("Weight") + ": " + _job.WeightInKg.ToString("0.##") + " kg",
                TextConstants.GetText("Full") + ": " + _job.CapacityPercentage + "%" });
        }

        private void HandleExtraServiceAdded(object sender, EventArgs e)
        {
            UpdateView();
        }

        void HandleDeleteExtraService(object sender, EventArgs e)
        {
            // The extra service to delete is the first job in the sending section's job list;
            // without one, or without extra services, nothing changes.
            var service = (sender as GenericSectionCell)?.JobList.OfType<Job>().FirstOrDefault();
            if (service == null || _job.ExtraServices == null)
                return;
            _job.ExtraServices.Remove(service);
            _session.SaveModifiedJob(_job);
            UpdateView();
        }

        /// <summary>
        /// Serial bin tracking, when the session tracks bins by serial number.
        /// </summary>
        private void UpdateRegularBinTracking()
        {
            if (!ShowBinSerialTracking)
                return;
            ShowSection(ref _regBinTrackingSection, "Bin tracking", new string[0]);
        }

        private void HandleDeleteRegularBinItem(object sender, EventArgs e)
        {
            UpdateRegularBinTracking();
        }

        private void HandleAddRegularBinItem(object sender, EventArgs e)
        {
            UpdateRegularBinTracking();
        }

        private void UpdateBulkBinTracking()
        {
            if (ShowBinTrackingDelivery || ShowBinTrackingRemoval)
                UpdateDeliveryRemovalModeTracking();
        }

        private void UpdateDeliveryRemovalModeTracking()
        {
            // Only a bulk job has bins to track here.
            var bulk = _job as BulkJob;
            if (bulk != null)
                UpdateHybridModeBinDelivery(bulk);
        }

        private void UpdateHybridModeBinDelivery(BulkJob job)
        {
            ShowSection(ref _regBinTrackingSection, "Bin tracking", job.BulkBinCount);
        }

        private void HandleDeleteDeliveredBin(object sender, EventArgs e)
        {
            UpdateBulkBinTracking();
        }

        private void HandleDeleteRemovedBin(object sender, EventArgs e)
        {
            UpdateBulkBinTracking();
        }

        private void OnAddBinDeliveryButtonClicked(object sender, EventArgs e)
        {
            UpdateBulkBinTracking();
        }

        private void OnAddBinRemovalButtonClicked(object sender, EventArgs e)
        {
            UpdateBulkBinTracking();
        }

        /// <summary>
        /// The tip sites the job's waste may go to; a tap lets the driver pick one.
        /// </summary>
        private void UpdateEnhancedLocationCell(IReadOnlyCollection<TipSite> sites)
        {
            // Each site becomes one line, its name followed by its address.
            ShowSection(ref _dumpLocationSection, "Disposal location", sites.Select(s => s.Name + " " + s.Address));
            if (_dumpLocationSection.GestureRecognizers.Any() == false)
                _dumpLocationSection.AddGestureRecognizer(new UITapGestureRecognizer(r => ShowTipSiteSelector(_job.Extra.TipSites)));
        }

        private void UpdateDisposalInformation(bool remove)
        {
            if (remove)
            {
                // With no tip sites, the location card is removed.
                RemoveCardSafely(_dumpLocationSection);
                return;
            }
            OnDumpInformationSectionEnable(_dumpSectionEnable);
        }


        private void OnDumpInformationSectionEnable(bool enabled)
        {
            if (_dumpLocationSection != null)
                _dumpLocationSection.UserInteractionEnabled = enabled && _job.AllowCompleteOrFail;
        }

        private void ShowTipSiteSelector(IReadOnlyCollection<TipSite> sites)
        {
            // The sheet has one action for each site, plus Cancel, which changes nothing.
            var sheet = UIAlertController.Create(TextConstants.GetText("Disposal location"), null, UIAlertControllerStyle.ActionSheet);
            foreach (var site in sites)
                sheet.AddAction(UIAlertAction.Create(site.Name, UIAlertActionStyle.Default, a => UpdateSelectedTipSite(site)));
            sheet.AddAction(UIAlertAction.Create(TextConstants.GetText(TextConstants.Label.Cancel), UIAlertActionStyle.Cancel, null));
            PresentViewController(sheet, true, null);
        }

        private void UpdateSelectedTipSite(TipSite site)
        {
            // The chosen site becomes the disposal's location; the location section still lists
            // every site.
            _disposalInformation.WasteDisposalLocation = site;
            UpdateView();
        }

        /// <summary>
        /// The session's tip records, when the job shows them; a tap adds one.
        /// </summary>
        private void UpdateTipRecord()
        {
            // The section needs at least one tip record and the configuration's flag for showing
            // tip sites on the job detail set to true.
            if (_session.TipRecords.Count == 0 || _session.Configuration?.ShowTipsiteOnJobdetail != true)
                return;
            ShowSection(ref _disposalInfo, "Tip records", _session.TipRecords.Select(r => r.ToString()));
        }

        private void OnAddTipRecord(object sender, EventArgs e)
        {
            _tipRecordEditor = new TipRecordEditorViewController2();
            PresentViewController(new UINavigationController(_tipRecordEditor), true, null);
        }

        private void TiprecordEditorWasteDisposalUpdated(object sender, EventArgs e)
        {
            UpdateWasteInformationForDisposalEndDate();
        }

        /// <summary>
        /// The job's pictures, with the button that adds one.
        /// </summary>
        private void UpdatePictures()
        {
            // The picture controller is created once, with this controller as its parent, and its
            // view is added as a card.
            if (_pictureSection == null)
                _pictureSection = new PictureViewController { Parent = this };
            _pictureSection.Job = _job;
            _pictureSection.Session = _session;
            AddCardSafely(_pictureSection.View);
        }

        private void HandleJobLogUpdated(object sender, EventArgs e)
        {
            InvokeOnMainThread(UpdateView);
        }

        private void ContainersUpdated()
        {
            UpdateContainerExchange();
            UpdateContainerDelivery();
            UpdateContainerPickup();
            UpdateReportContainer();
        }

        /// <summary>
        /// The job's instructions, each under its section (shown where the configuration allows
        /// instructions, else once there are some); a tap on one opens it, the add button writes a
        /// new one.
        /// </summary>
        private void UpdateJobInstructions()
        {
            // A job with no instruction summary ticket counts as having no results.
            var results = _job.InstructionResultSummaryTicket?.Results ?? new List<FieldResult>();
            // The section is left out only when the job has no instructions, no results, and the
            // configuration does not allow instructions.
            if (_job.Instructions.Count == 0 && results.Count == 0 && !Configs.AllowInstructions)
                return;
            // Every instruction line contains ": ", so ShowSection never drops one, and sub card i
            // stays the job's instruction i. The result lines come after them and get no tap.
            ShowSection(ref _jobInstructions, "Instructions", _job.Instructions.Select(i => i.Section + ": " + i.Description)
                .Concat(results.Select(r => (r.Field as Instruction)?.DirectionOfUse + ": " + (r.Result as InstructionRecord)?.Text)));
            // Each instruction's line (made anew above) opens that instruction.
            for (int i = 0; i < _job.Instructions.Count; i++)
            {
                // The loop variable is copied, so each recognizer opens its own position rather
                // than the last one.
                var position = i;
                var line = _jobInstructions.SubCards[i].CardView;
                // A UILabel ignores touches unless user interaction is enabled, so the tap would
                // not fire without this.
                line.UserInteractionEnabled = true;
                line.AddGestureRecognizer(new UITapGestureRecognizer(r => NavigateToInstructionDetail(position)));
            }
            // The add button is made only when the configuration allows instructions.
            if (Configs.AllowInstructions)
                ShowAddButton(_jobInstructions, "btnAddInstruction", (sender, e) => AddInstruction());
        }

        /// <summary>
        /// What was done on the job, the newest first, its notes among them; while the job is
        /// worked on, the section's add button adds a note, picture or voice note.
        /// </summary>
        private void UpdateLogs()
        {
            // The log is shown when it has entries or the job can still be completed or failed.
            if (_job.Logs.Count == 0 && !_job.AllowCompleteOrFail)
                return;
            // Each line is the event's time in 24-hour form followed by its message. Example:
            // "14:05 Arrived".
            ShowSection(ref _logSection, "Log", _job.Logs.Select(l => l.EventTime.ToString("HH:mm") + " " + l.Message));
            ShowAddButton(_logSection, "btnAddAttachment", OnAddAttachmentButtonClicked);
        }

        private void OnAddAttachmentButtonClicked(object sender, EventArgs e)
        {
            // On an iPad the type picker opens in a popover at the button; elsewhere it opens as a
            // modal navigation screen.
            if (UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad)
                ShowNoteEditorInPopOver(sender as UIView);
            else
                ShowNoteEditorInNavigation();
        }

        private void ShowNoteEditorInPopOver(UIView button)
        {
            // Any popover already open is dismissed first, so only one is shown.
            DismissPopOverOrModalView();
            var editor = new WasteOnBoard.JobDetail.MessageBox.SelectAttachmentTypeViewController { Job = _job, Session = _session };
            _popOver = new UIPopoverController(new UINavigationController(editor));
            // The popover points at the button within its superview; without a button, it uses the
            // whole view.
            _popOver.PresentFromRect(button?.Frame ?? View.Bounds, button?.Superview ?? View, UIPopoverArrowDirection.Any, true);
        }

        private void ShowNoteEditorInNavigation()
        {
            PresentViewController(new UINavigationController(new WasteOnBoard.JobDetail.MessageBox.SelectAttachmentTypeViewController { Job = _job, Session = _session }), true, null);
        }

        private void DismissPopOverOrModalView()
        {
            if (_popOver != null)
            {
                // The popover is dismissed with animation and the field cleared, so the next call
                // starts a new one.
                _popOver.Dismiss(true);
                _popOver = null;
            }
        }

        #endregion

        #region Designer Outlets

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

        private void ReleaseDesignerOutlets()
        {
            // The outlets are cleared when the controller is disposed.
            btnAcceptOperation = null;
            btnRejectOperation = null;
            labJobOperationPrompt = null;
            viewJobOperation = null;
            viewJobOperationInnerView = null;
        }

        #endregion
    }
}
