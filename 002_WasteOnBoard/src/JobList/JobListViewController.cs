using System;
using System.Collections.Generic;
using System.Diagnostics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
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
        }

        void Initialize()
        {
        }

        public void ForceReload()
        {
        }

        public Session Session
        {
            set
            {
            }
        }

        void HandleJobSiteCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            Tool.EntryPoint();
        }

        void HandleSessionJobRemoteUpdateRequested(object sender, EventArgs e)
        {
            Tool.EntryPoint();
        }

        void HandleSessionDataSyncStarted(object sender, DataSyncStartedEventArgs e)
        {
            Tool.EntryPoint();
        }

        void HandleSessionDataSyncEnded(object sender, DataSyncEndedEventArgs e)
        {
            Tool.EntryPoint();
        }

        void HandleM_jobListDataSourceMoveRowOperationsUpdated(object sender, EventArgs e)
        {
        }

	    void HandleJobListDataSourceJobSelected(object sender, JobListDataSource.JobSelectedEventArgs e)
        {
            Tool.EntryPoint();
        }

        /// <summary>
        /// Raised for listeners outside this controller; the data source's own JobSelected event is
        /// handled separately by HandleJobListDataSourceJobSelected.
        /// </summary>
        public event EventHandler<JobSelectedEventArgs> JobSelected;

        void HandleSessionJobsItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            Tool.EntryPoint();
            // Only Job items are forwarded; property updates for any other item type are traced
            // and otherwise ignored.
            if (e.Item is Job)
                UpdateJob((Job)e.Item);
        }

        void HandleSessionJobsCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            Tool.EntryPoint();
        }

        void HandleSessionSelectedJobChanged(object sender, EventArgs e)
        {
            Tool.EntryPoint();
        }

        public void HighlightSelectedJob()
        {
        }

        public void HighlightSelectedJob(bool ensureVisible)
        {
        }

        public void ReloadList()
        {
        }

        private void ReloadList(bool forceReload)
        {
        }

        private void UpdateJob(Job job)
        {
            Tool.EntryPoint();
            // Debug.Print output appears only in debug builds.
            Debug.Print("UPDATING JOB...");
        }

        public override void ViewDidLoad()
        {
        }

        private void UpdateList(object obj, EventArgs e)
        {
            Tool.EntryPoint();
        }

        public override void ViewDidAppear(bool animated)
        {
        }

        #region Filter Options
        
        private void UpdateFilterOptions()
        {
        }

        #endregion

        #region Configuration / Modes

        void HandleConfigsUpdated(object sender, EventArgs e)
        {
            Tool.EntryPoint();
        }

        #endregion

        public void UpdateList()
        {
        }

        private void RestoreToolbar()
        {
        }

        private void ActionBtnMenu()
        {
        }

        private void ActionSheetHandler(Action ac)
        {
        }

        private void ShowJobStateFilterAdvanced()
        {
        }

        private void CloseJobStateFilterAdvanced()
        {
        }

        private void UpdateNavButtons()
        {
        }

        private void CallBackAdvancedStateFilter()
        {
        }

        private void ChangeStateFilter(JobStateFilter filter)
        {
        }

        private void ReOrderFilterOption(JobStateFilter filter)
        {
        }

        private void ShowFilterOptions(object sender, EventArgs e)
        {
        }

        private void DismissPopOverOrModalView()
        {
        }

        private void ShowNoticeJobReorderAlert()
        {
        }

        private void UpdateRightScreen(bool enable)
        {
        }

        private void StartJobEditing()
        {
        }

        private void DoneJobListEditing(bool acceptChanges)
        {
        }

        private void ExitEditingMode()
        {
        }

        private void UndoJobListEditing()
        {
        }

        private void DoAddJob(Job copyFrom)
        {
        }
	}
}
