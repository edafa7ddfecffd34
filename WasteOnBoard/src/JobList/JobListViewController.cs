using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.DORBENO.Viewmodels;


namespace WasteOnBoard.JobList
{
	/// <summary>
	/// Registered under the name "JobListView", which is the name storyboards and the runtime use
	/// for this controller rather than the C# class name.
	/// </summary>
	[Register("JobListView")]
	public class JobListViewController : UIViewController
	{
        /// <summary>
        /// Passed to Logger.TraceMethod so trace entries from this controller can be told apart.
        /// </summary>
        const string LogSource = "JobListViewController";
	    const string ViewName = "JobList";

        /// <summary>
        /// Starts true, so the first appearance is treated as needing a full list reload.
        /// </summary>
        private bool _shouldReloadJobList = true;

        private UIRefreshControl m_refreshControl;
        private JobListDataSource m_jobListDataSource;
        private UIBarButtonItem m_btnRefresh;
        private UIBarButtonItem m_btnFilter;
        private UIBarButtonItem m_btnReOrder;
        private UIBarButtonItem m_btnAddJob;
        private UIBarButtonItem m_doneButton;
        private UIBarButtonItem m_cancelButton;
        private UIBarButtonItem m_undoButton;
        private List<UIBarButtonItem> m_buttons;
        private List<ActionSheetViewModel> m_filterOptions;
        private ActionSheetViewModel m_settingsJob;
        private UIPopoverController m_popOver;

        public JobListViewController(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// The coder constructor lets the controller be created when it is unarchived from a
        /// storyboard or nib.
        /// </summary>
        [Export("initWithCoder:")]
        public JobListViewController(NSCoder coder) : base(coder)
        {
        }

        public JobListViewController()
        {
        }

        [Outlet]
        UIActivityIndicatorView actDataSyncStatus { get; set; }

        [Outlet]
        UIButton btnStartTest { get; set; }

        [Outlet]
        UIButton btnStopTest { get; set; }

        [Outlet]
        UIButton btnTestAddJob { get; set; }

        [Outlet]
        UITableView jobTableView { get; set; }

        [Outlet]
        UILabel labDataSyncStatus { get; set; }

        [Outlet]
        UILabel labMessage { get; set; }

        [Outlet]
        UIToolbar toolBar { get; set; }

        public UITableView TableView
        {
            get { return jobTableView; }
        }

        public JobListDataSource DataSource
        {
            get { return m_jobListDataSource; }
        }

        void ReleaseDesignerOutlets()
        {
            foreach (var outlet in new UIView[] { actDataSyncStatus, btnStartTest, btnStopTest, btnTestAddJob, jobTableView, labDataSyncStatus, labMessage, toolBar })
                outlet?.Dispose();
        }

        /// <summary>
        /// The list's buttons: the job state filter menu, the grouping options, reordering,
        /// adding a job and a refresh; while reordering, done, cancel and undo.
        /// </summary>
        void Initialize()
        {
            m_btnStateFilter = new UIBarButtonItem(TextConstants.GetText("All"), UIBarButtonItemStyle.Plain, (sender, e) => ActionBtnMenu());
            m_btnFilter = new UIBarButtonItem(TextConstants.GetText("Filter"), UIBarButtonItemStyle.Plain, ShowFilterOptions);
            m_btnReOrder = new UIBarButtonItem(TextConstants.GetText("Reorder"), UIBarButtonItemStyle.Plain, (sender, e) => StartJobEditing());
            m_btnAddJob = new UIBarButtonItem(UIBarButtonSystemItem.Add, (sender, e) => DoAddJob(this, m_session, null));
            m_btnRefresh = new UIBarButtonItem(UIBarButtonSystemItem.Refresh, (sender, e) => ForceReload());
            m_doneButton = new UIBarButtonItem(UIBarButtonSystemItem.Done, (sender, e) => DoneJobListEditing(true));
            m_cancelButton = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, (sender, e) => DoneJobListEditing(false));
            m_undoButton = new UIBarButtonItem(UIBarButtonSystemItem.Undo, (sender, e) => UndoJobListEditing());
            m_buttons = new List<UIBarButtonItem> { m_btnStateFilter, m_btnFilter, m_btnReOrder, m_btnAddJob, m_btnRefresh };
            m_refreshControl = new UIRefreshControl();
            m_refreshControl.ValueChanged += (sender, e) => ForceReload();
        }

        /// <summary>
        /// Asks the back office for new jobs and lists the jobs again.
        /// </summary>
        public void ForceReload()
        {
            if (m_session != null)
                m_session.CheckNewJobs();
            ReloadList(true);
        }

        private Session m_session;
        private UIBarButtonItem m_btnStateFilter;
        private bool m_reloadScheduled;

        /// <summary>
        /// The session whose jobs are listed; the list follows its jobs, its selection, its job
        /// list filter and the dispatcher's changes.
        /// </summary>
        public Session Session
        {
            set
            {
                if (m_session == value)
                    return;
                if (m_session != null)
                {
                    m_session.Jobs.CollectionUpdated -= HandleSessionJobsCollectionUpdated;
                    m_session.Jobs.ItemPropertyUpdated -= HandleSessionJobsItemPropertyUpdated;
                    m_session.SelectedJobChanged -= HandleSessionSelectedJobChanged;
                    m_session.JobRemoteUpdateRequested -= HandleSessionJobRemoteUpdateRequested;
                    m_session.JobListFilter.Changed -= UpdateList;
                }
                m_session = value;
                m_jobListDataSource = null;
                if (m_session != null)
                {
                    m_session.Jobs.CollectionUpdated += HandleSessionJobsCollectionUpdated;
                    m_session.Jobs.ItemPropertyUpdated += HandleSessionJobsItemPropertyUpdated;
                    m_session.SelectedJobChanged += HandleSessionSelectedJobChanged;
                    m_session.JobRemoteUpdateRequested += HandleSessionJobRemoteUpdateRequested;
                    m_session.JobListFilter.Changed += UpdateList;
                }
                _shouldReloadJobList = true;
                if (IsViewLoaded)
                    ReloadList(true);
            }
        }

        void HandleJobSiteCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            Logger.TraceMethod(LogSource);
            ScheduleReload();
        }

        void HandleSessionJobRemoteUpdateRequested(object sender, EventArgs e)
        {
            Logger.TraceMethod(LogSource);
            ScheduleReload();
        }

        void HandleSessionDataSyncStarted(object sender, DataSyncStartedEventArgs e)
        {
            Logger.TraceMethod(LogSource);
            InvokeOnMainThread(() => actDataSyncStatus?.StartAnimating());
        }

        void HandleSessionDataSyncEnded(object sender, DataSyncEndedEventArgs e)
        {
            Logger.TraceMethod(LogSource);
            InvokeOnMainThread(() => actDataSyncStatus?.StopAnimating());
        }

        void HandleM_jobListDataSourceMoveRowOperationsUpdated(object sender, EventArgs e)
        {
            m_undoButton.Enabled = m_jobListDataSource.HasMoves;
        }

        /// <summary>
        /// The job picked becomes the session's selected job and shows its detail: in the detail
        /// panel beside the list on an iPad, pushed over the list on a phone.
        /// </summary>
	    void HandleJobListDataSourceJobSelected(object sender, JobListDataSource.JobSelectedEventArgs e)
        {
            Logger.TraceMethod(LogSource);
            var job = ModelData.GetJob(m_session, e.SiteGroupIndex, e.SiteIndex, e.JobIndex);
            m_session.SelectedJob = job;
            if (UserInterfaceIdiomIsPhone)
                NavigationController?.PushViewController(new JobDetail.JobDetailController { Session = m_session, Job = job }, true);
            else
                AppDelegateCommon.SharedInstance.ShowJobDetail(job);
            JobSelected?.Invoke(this, new JobSelectedEventArgs(job, this));
        }

        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Raised for listeners outside this controller; the data source's own JobSelected event is
        /// handled separately by HandleJobListDataSourceJobSelected.
        /// </summary>
        public event EventHandler<JobSelectedEventArgs> JobSelected;

        void HandleSessionJobsItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            Logger.TraceMethod(LogSource);
            // Only Job items are forwarded; property updates for any other item type are traced
            // and otherwise ignored.
            if (e.Item is Job)
                UpdateJob((Job)e.Item);
        }

        void HandleSessionJobsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            Logger.TraceMethod(LogSource);
            ScheduleReload();
        }

        void HandleSessionSelectedJobChanged(object sender, EventArgs e)
        {
            Logger.TraceMethod(LogSource);
            InvokeOnMainThread(() => HighlightSelectedJob(true));
        }

        public void HighlightSelectedJob()
        {
            HighlightSelectedJob(false);
        }

        /// <summary>
        /// The selected job's row is the list's selected row (scrolled to when ensureVisible).
        /// </summary>
        public void HighlightSelectedJob(bool ensureVisible)
        {
            if (m_jobListDataSource == null || m_session == null || m_session.SelectedJob == null)
                return;
            var path = m_jobListDataSource.IndexPathOf(m_session.SelectedJob);
            if (path != null)
                jobTableView.SelectRow(path, false, ensureVisible ? UITableViewScrollPosition.Middle : UITableViewScrollPosition.None);
        }

        public void ReloadList()
        {
            ReloadList(true);
        }

        /// <summary>
        /// Lists the session's job site groups again (when forced, or when the list changed since
        /// it was last shown): the rows, the buttons and the message under the list.
        /// </summary>
        private void ReloadList(bool forceReload)
        {
            if (!IsViewLoaded || m_session == null || (!forceReload && !_shouldReloadJobList))
                return;
            if (m_jobListDataSource == null)
            {
                m_jobListDataSource = new JobListDataSource(this) { Reload = ReloadList };
                m_jobListDataSource.JobSelected += HandleJobListDataSourceJobSelected;
                m_jobListDataSource.MoveRowOperationsUpdated += HandleM_jobListDataSourceMoveRowOperationsUpdated;
                jobTableView.Source = m_jobListDataSource;
            }
            _shouldReloadJobList = false;
            m_jobListDataSource.RebuildRowIndices(true);
            jobTableView.ReloadData();
            HighlightSelectedJob();
            var count = m_session.JobSiteGroups.Sum(g => g.JobSites.Sum(site => site.Jobs.Count));
            labMessage.Text = count == 0 ? TextConstants.GetText("No jobs") : string.Format(TextConstants.GetText("{0} jobs"), count);
            UpdateNavButtons();
        }

        /// <summary>
        /// Changes of the jobs come from any thread (the back office's during the run): one reload
        /// follows on the main thread.
        /// </summary>
        private void ScheduleReload()
        {
            _shouldReloadJobList = true;
            if (m_reloadScheduled)
                return;
            m_reloadScheduled = true;
            BeginInvokeOnMainThread(() =>
            {
                m_reloadScheduled = false;
                ReloadList(false);
            });
        }

        private void UpdateJob(Job job)
        {
            Logger.TraceMethod(LogSource);
            // Debug.Print output appears only in debug builds.
            Debug.Print("UPDATING JOB...");
            ScheduleReload();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            Initialize();
            jobTableView.AddSubview(m_refreshControl);
            UpdateFilterOptions();
            RestoreToolbar();
            Dalvaria.WasteOnBoard.Model.Config.ConfigManager.Instance.ConfigsUpdated += HandleConfigsUpdated;
            if (m_session == null)
                Session = AppDelegateCommon.SharedInstance.Session;
            ReloadList(true);
        }

        /// <summary>
        /// The filter changed: the list shows what it passes now.
        /// </summary>
        private void UpdateList(object obj, EventArgs e)
        {
            Logger.TraceMethod(LogSource);
            ScheduleReload();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            ReloadList(false);
            HighlightSelectedJob(true);
        }

        #region Filter Options
        
        /// <summary>
        /// The job state filter menu: to do, all, modified, new, alert, then the settings (the
        /// statuses picked); the filter in use comes first.
        /// </summary>
        private void UpdateFilterOptions()
        {
            var filters = new[] { JobStateFilter.Todo, JobStateFilter.All, JobStateFilter.Modified, JobStateFilter.New, JobStateFilter.Alert };
            m_filterOptions = new List<ActionSheetViewModel>();
            for (int i = 0; i < filters.Length; i++)
            {
                var filter = filters[i];
                m_filterOptions.Add(new ActionSheetViewModel(i, filter, () => ChangeStateFilter(filter)));
            }
            m_settingsJob = new ActionSheetViewModel(filters.Length, JobStateFilter.Custom, ShowJobStateFilterAdvanced);
            if (m_session != null)
                ReOrderFilterOption(m_session.JobListFilter.CurrentStateFilter);
        }

        #endregion

        #region Configuration / Modes

        void HandleConfigsUpdated(object sender, EventArgs e)
        {
            Logger.TraceMethod(LogSource);
            InvokeOnMainThread(UpdateNavButtons);
        }

        #endregion

        /// <summary>
        /// Groups and filters the session's jobs again.
        /// </summary>
        public void UpdateList()
        {
            if (m_session != null)
                m_session.UpdateJobList();
        }

        /// <summary>
        /// The list's own buttons are back in the toolbar (after reordering).
        /// </summary>
        private void RestoreToolbar()
        {
            toolBar.SetItems(m_buttons.ToArray(), true);
            UpdateNavButtons();
        }

        /// <summary>
        /// The job state filters to pick from.
        /// </summary>
        private void ActionBtnMenu()
        {
            var sheet = UIAlertController.Create(TextConstants.GetText("Filter"), null, UIAlertControllerStyle.ActionSheet);
            foreach (var option in m_filterOptions.Concat(new[] { m_settingsJob }))
            {
                var chosen = option;
                sheet.AddAction(UIAlertAction.Create(chosen.Title, UIAlertActionStyle.Default, a => ActionSheetHandler(chosen.OnClick)));
            }
            sheet.AddAction(UIAlertAction.Create(TextConstants.GetText("Cancel"), UIAlertActionStyle.Cancel, null));
            AppDelegateCommon.SharedInstance.ShowAlertSheet(sheet, View);
        }

        private void ActionSheetHandler(Action ac)
        {
            DismissPopOverOrModalView();
            if (ac != null)
                ac();
        }

        /// <summary>
        /// The statuses to list, each with a check box.
        /// </summary>
        private void ShowJobStateFilterAdvanced()
        {
            var dialog = new WasteOnBoard.Dorbeno.JobList.AdvancedJobStateFilterDialog(new MonoTouch.Dialog.RootElement(TextConstants.GetText("Settings")));
            dialog.NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Done, (sender, e) => CloseJobStateFilterAdvanced());
            ShowPopOverOrModalView(new UINavigationController(dialog), m_btnStateFilter);
        }

        private void CloseJobStateFilterAdvanced()
        {
            DismissPopOverOrModalView();
            CallBackAdvancedStateFilter();
        }

        /// <summary>
        /// The buttons as the editing mode, the configuration and the filter in use allow.
        /// </summary>
        private void UpdateNavButtons()
        {
            if (m_btnStateFilter == null)
                return;
            var configs = Dalvaria.WasteOnBoard.Model.Config.ConfigManager.Instance.Configs;
            var reorder = m_session == null || m_session.Configuration == null ? Dalvaria.WasteOnBoard.Model.Config.ReOrderJobsAction.Off : m_session.Configuration.JobReOrderType;
            m_btnStateFilter.Title = EnumDescriptionAttribute.TextOf(m_session == null ? JobStateFilter.All : m_session.JobListFilter.CurrentStateFilter);
            m_btnReOrder.Enabled = m_session != null && (configs.AllowReOrderJobs || reorder == Dalvaria.WasteOnBoard.Model.Config.ReOrderJobsAction.On || reorder == Dalvaria.WasteOnBoard.Model.Config.ReOrderJobsAction.OnNewJobsOnTop);
            m_btnAddJob.Enabled = m_session != null && configs.AllowAddJobs;
            m_undoButton.Enabled = m_jobListDataSource != null && m_jobListDataSource.HasMoves;
        }

        /// <summary>
        /// The statuses picked in the settings are the filter now.
        /// </summary>
        private void CallBackAdvancedStateFilter()
        {
            ChangeStateFilter(JobStateFilter.Custom);
        }

        private void ChangeStateFilter(JobStateFilter filter)
        {
            ReOrderFilterOption(filter);
            m_session.JobListFilter.CurrentStateFilter = filter;
            UpdateNavButtons();
        }

        /// <summary>
        /// The filter in use goes first in the menu, the others keep their order.
        /// </summary>
        private void ReOrderFilterOption(JobStateFilter filter)
        {
            var chosen = m_filterOptions.FirstOrDefault(o => o.Filter == filter);
            if (chosen == null)
                return;
            m_filterOptions.Remove(chosen);
            m_filterOptions.Insert(0, chosen);
            for (int i = 0; i < m_filterOptions.Count; i++)
                m_filterOptions[i].Index = i;
        }

        /// <summary>
        /// How the jobs are grouped and whether they are combined by site.
        /// </summary>
        private void ShowFilterOptions(object sender, EventArgs e)
        {
            var filter = new JobListFilterController { Filter = m_session.JobListFilter };
            filter.Done += (s, a) => DismissPopOverOrModalView();
            filter.Cancelled += (s, a) => DismissPopOverOrModalView();
            ShowPopOverOrModalView(new UINavigationController(filter), m_btnFilter);
        }

        /// <summary>
        /// On an iPad a popover at the button, on a phone a screen over the list.
        /// </summary>
        private void ShowPopOverOrModalView(UIViewController controller, UIBarButtonItem button)
        {
            DismissPopOverOrModalView();
            if (UserInterfaceIdiomIsPhone)
            {
                PresentViewController(controller, true, null);
                return;
            }
            m_popOver = new UIPopoverController(controller);
            m_popOver.PresentFromRect(toolBar.Frame, View, UIPopoverArrowDirection.Any, true);
        }

        private void DismissPopOverOrModalView()
        {
            if (m_popOver != null)
            {
                m_popOver.Dismiss(true);
                m_popOver = null;
            }
            else if (PresentedViewController != null)
                DismissViewController(true, null);
        }

        /// <summary>
        /// Once a day the driver is told that the order he gives the jobs goes to the dispatcher.
        /// </summary>
        private void ShowNoticeJobReorderAlert()
        {
            if (m_session.ShowNoticeJobReOrder.Date == DateTime.Today)
                return;
            m_session.ShowNoticeJobReOrder = DateTime.Now;
            AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Reorder"), TextConstants.GetText("Move the jobs to the order you will drive them; it is sent to the dispatcher when done."), TextConstants.GetText("OK"));
        }

        /// <summary>
        /// The detail beside the list takes no touches while the jobs are moved.
        /// </summary>
        private void UpdateRightScreen(bool enable)
        {
            var pad = AppDelegateCommon.SharedInstance as AppDelegateIPad;
            if (pad != null)
                pad.EnableOrDisableRightScreen(enable);
        }

        /// <summary>
        /// The list goes into editing: its rows can be moved; done, cancel and undo replace the
        /// buttons.
        /// </summary>
        private void StartJobEditing()
        {
            if (m_jobListDataSource == null)
                return;
            ShowNoticeJobReorderAlert();
            m_jobListDataSource.StartMoveRows();
            jobTableView.SetEditing(true, true);
            toolBar.SetItems(new[] { m_doneButton, m_cancelButton, m_undoButton }, true);
            m_undoButton.Enabled = false;
            UpdateRightScreen(false);
        }

        /// <summary>
        /// Ends the editing: the moves are given to the session when accepted, else undone.
        /// </summary>
        private void DoneJobListEditing(bool acceptChanges)
        {
            if (acceptChanges)
                m_jobListDataSource.AcceptMoveRows();
            else
                m_jobListDataSource.UndoMoveRows(jobTableView);
            ExitEditingMode();
        }

        private void ExitEditingMode()
        {
            m_jobListDataSource.FinishMoveRows();
            jobTableView.SetEditing(false, true);
            RestoreToolbar();
            UpdateRightScreen(true);
            ReloadList(true);
        }

        private void UndoJobListEditing()
        {
            m_jobListDataSource.UndoMoveRows(jobTableView);
            m_jobListDataSource.StartMoveRows();
        }

        /// <summary>
        /// Opens the form for a new job (a copy of the job given, when one is) over the presenter: the
        /// iPad's form, or the phone's.
        /// </summary>
        internal static void DoAddJob(UIViewController presenter, Session session, Job copyFrom)
        {
            if (session == null)
                return;
            if (UserInterfaceIdiomIsPhone)
            {
                var form = new AddJobIPhoneViewController { Session = session };
                if (copyFrom != null)
                    form.CopyFromJob = copyFrom;
                presenter.PresentViewController(form, true, null);
            }
            else
                presenter.PresentViewController(new AddJobView(session, copyFrom != null, copyFrom, null), true, null);
        }
	}
}
