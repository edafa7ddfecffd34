/*
 * Builds the iPhone interface as one tab bar of navigation controllers for home, map, jobs, tip
 * and fuel, bins and activities. The login controller stays the window's root until a log-on
 * succeeds, and then the tab bar takes its place; the loggedIn flag records that swap so
 * ShowLoginScreen can undo it. WireSession moves the session's event handlers to the current
 * session and ShowHome pushes the home cards; detail screens are pushed onto the home tab. The
 * waste disposal detail is created on demand. Its back action leads to the bins tab for reordering
 * and sets the job position, and it is discarded whenever the login screen returns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using UIKit;
using Foundation;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.BinSerialTracking;
using WasteOnBoard.DORBENO.Activity;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.DORBENO.Login;
using WasteOnBoard.GpsTrack;
using WasteOnBoard.Helper;
using WasteOnBoard.Home;
using WasteOnBoard.JobList;
using WasteOnBoard.Map;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Util;
using WasteOnBoard.WasteDisposalDetail;
using WasteOnBoard.JobDetail;
using Dalvaria.WasteOnBoard.DataAccess;


namespace WasteOnBoard
{
	[Register ("AppDelegateIPhone")]
	public class AppDelegateIPhone : AppDelegateCommon
	{
        /// <summary>
        /// Source name for the Logger calls of the disposal flow.
        /// </summary>
        private const string LogSource = "AppDelegateIPhone";

        #region custom view controllers
        LoginView m_loginViewController = null;
	    private WasteOnBoard.DORBENO.Login.LoginViewController m_dorbenoLoginViewController;


        /// <summary>
        /// The tab bar; tabController holds the same object so that the login's success handler can
        /// put it back as the root.
        /// </summary>
        UITabBarController m_mainController = null;
		MapViewController m_mapViewController = null;
		JobListViewController m_jobListViewController = null;
		ActivityRecorderListViewController m_activityListController = null;
		JobDetailController m_jobDetailViewController = null;
        /// <summary>
        /// Created on demand by ShowWasteDisposalDetailController together with its navigation
        /// controller, and set back to null by ShowLoginScreen.
        /// </summary>
        WasteDisposalDetail.WasteDisposalDetailViewController m_wasteDisposalDetailViewController = null;
		TipFuelRecordListViewController m_tipFuelViewController = null;
		TrackListViewController m_trackViewController = null;
		HomeViewController m_homeViewController = null;
		UIViewController m_testController = null;
		BinListViewController m_binListViewController = null;
		BinInventoryController m_binInventoryController = null;
		DORBENOHomeViewController m_dorbenoHomeViewController = null;
		UINavigationController m_homeNavigationController = null;
		UINavigationController m_mapNavigationController = null;
		UINavigationController m_jobNavigationController = null;
		UINavigationController m_tipFuelNavigationController = null;
		UINavigationController m_binsNavigationController = null;
		UINavigationController m_activityListNavigationController = null;
        UINavigationController m_wasteDisposalNavigationController = null;
        #endregion

        public AppDelegateIPhone ()
            : base()
        {
        }

        /// <summary>
        /// SetWindow assigns this outlet, and FinishedLaunching copies it into Window.
        /// </summary>
        [Outlet]
		UIWindow window { set; get; }

        [Outlet]
		UIViewController tabController { set; get; }
		void ReleaseDesignerOutlets ()
		{
		}

		protected void SetWindow (UIWindow win)
		{
            window = win;
		}

        #region launch
        /// <summary>
        /// True from a successful log-on until the next ShowLoginScreen, which uses it to detach
        /// the tab bar and rewind the home tab only once.
        /// </summary>
        bool loggedIn;

        /// <summary>
        /// The window shows the login screen first; on success the tab bar takes its place.
        /// </summary>
        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            // AppDelegateCommon.SharedInstance was set by the constructor.
            SetWindow(new UIWindow(UIScreen.MainScreen.Bounds));
            Window = window;

            m_homeViewController = new HomeViewController();
            // Unlike the iPad layout, the map has a tab of its own.
            m_mapViewController = new MapViewController();
            m_jobListViewController = new JobListViewController();
            m_tipFuelViewController = new TipFuelRecordListViewController();
            m_binListViewController = new BinListViewController();
            m_binInventoryController = new BinInventoryController();
            m_trackViewController = new TrackListViewController();
            // The tip and fuel editors come over their list, which closes them when they are saved or cancelled.
            m_tipFuelViewController.ChangeToDetail = controller => m_tipFuelViewController.PresentViewController(new UINavigationController(controller), true, null);
            // Must run before the tab array is built: it creates
            // m_activityListNavigationController, which the next lines use.
            CreateTabActivityViewController();

            m_homeNavigationController = CreateTab(m_homeViewController, LocalizableString.tabBarHome);
            m_mapNavigationController = CreateTab(m_mapViewController, LocalizableString.tabBarMap);
            m_jobNavigationController = CreateTab(m_jobListViewController, LocalizableString.tabBarJobs);
            m_tipFuelNavigationController = CreateTab(m_tipFuelViewController, LocalizableString.tabBarTipFuel);
            m_binsNavigationController = CreateTab(m_binListViewController, LocalizableString.tabBarBins);
            // The activity tab is not made by CreateTab, so its tab item takes the title that
            // CreateTabActivityViewController set on the screen.
            m_activityListNavigationController.TabBarItem.Title = m_activityListController.Title;

            m_mainController = new UITabBarController();
            m_mainController.ViewControllers = new UIViewController[] {
                m_homeNavigationController, m_mapNavigationController, m_jobNavigationController,
                m_tipFuelNavigationController, m_binsNavigationController, m_activityListNavigationController };
            // tabController keeps the tab bar while the login is the root.
            tabController = m_mainController;

            // The login screen shows the session made here; the login wires its handlers.
            CreateSession();
            m_dorbenoLoginViewController = new DORBENO.Login.LoginViewController();
            // loggedIn is set before OnSessionChanged, which wires the session and pushes the home
            // cards.
            m_dorbenoLoginViewController.Success += (sender, args) =>
            {
                loggedIn = true;
                OnSessionChanged();
            };
            if (LicenseSession != null)
                m_dorbenoLoginViewController.LicenseSession = LicenseSession;

            // The login becomes the window's root before the window is made key and visible, so
            // the tab bar is not shown first.
            ShowLoginScreen(null);
            window.MakeKeyAndVisible();
            return true;
        }

        static UINavigationController CreateTab(UIViewController controller, string title)
        {
            controller.Title = title;
            var nav = new UINavigationController(controller);
            nav.TabBarItem.Title = title;
            return nav;
        }

        /// <summary>
        /// The badge of the jobs tab; none for 0.
        /// </summary>
        void UpdateJobBadge(int count)
        {
            // Only the jobs tab carries this badge; for example, 2 shows "2" and 0 clears it.
            m_jobNavigationController.TabBarItem.BadgeValue = count > 0 ? count.ToString() : null;
        }

        /// <summary>
        /// The session whose events point at this delegate's handlers; null before the first
        /// log-on.
        /// </summary>
        Session m_wiredSession;

        /// <summary>
        /// Adapts the parameterless handler to the event signature that MoveSessionHandlers takes.
        /// </summary>
        void HandleRemoteUpdateUnreadCountChanged(object sender, EventArgs e)
        {
            HandleRemoteUpdateUnreadCountChanged();
        }

        /// <summary>
        /// Moves the handlers from the last session to the current one and gives the screens the
        /// session.
        /// </summary>
        void WireSession()
        {
            // Repeated calls for the wired session do nothing, so handlers move once per change; a
            // null session only detaches them.
            if (m_wiredSession == session)
                return;
            MoveSessionHandlers(m_wiredSession, session, InformJobList, HandleUpdateUnreadChat, HandleRemoteUpdateUnreadCountChanged);
            m_wiredSession = session;
            if (session == null)
                return;
            m_jobListViewController.Session = session;
            m_mapViewController.Session = session;
            m_binListViewController.Session = session;
            // Runs after the screens have the session, since it pushes the home built with it.
            ShowHome();
        }

        /// <summary>
        /// After the log-on the home tab shows the DORBENO home; what its cards open comes over it.
        /// </summary>
        void ShowHome()
        {
            // Built on the first log-on only; later log-ons only give it the new session.
            if (m_dorbenoHomeViewController == null)
                m_dorbenoHomeViewController = new DORBENOHomeViewController(session) { ChangeDetail = ShowDetail };
            m_dorbenoHomeViewController.Session = session;
            m_dorbenoHomeViewController.UpdateView();
            // the older home is under it, also where the older form's log-on had taken its place
            if (m_homeNavigationController.ViewControllers[0] != m_homeViewController)
                m_homeNavigationController.SetViewControllers(new UIViewController[] { m_homeViewController }, false);
            // The check stops a repeated call from pushing the home cards on top of themselves.
            if (m_homeNavigationController.TopViewController != m_dorbenoHomeViewController)
                m_homeNavigationController.PushViewController(m_dorbenoHomeViewController, false);
            m_mainController.SelectedViewController = m_homeNavigationController;
        }

        void ShowDetail(UIViewController controller)
        {
            // Details stack on the home tab; ShowLoginScreen pops back to the home cards when the
            // session ends.
            m_homeNavigationController.PushViewController(controller, true);
        }

        /// <summary>
        /// A link opens the tab it names; the chat opens over the home.
        /// </summary>
        protected internal override void ProcessInternalDeeplink(string deeplink)
        {
            // Only the first segment picks the tab. This layout has no disposal or feedback tab,
            // so those targets, like unknown ones, go to the base class.
            var target = deeplink.Split(DeeplinkParamseparator)[0];
            var tab = target == HomeTab || target == ChatTab ? m_homeNavigationController
                : target == OrdersTab ? m_jobNavigationController
                : target == ActivityTab ? m_activityListNavigationController : null;
            if (tab == null)
            {
                base.ProcessInternalDeeplink(deeplink);
                return;
            }
            m_mainController.SelectedViewController = tab;
            // The home tab is selected first, so the chat is pushed where it will be seen.
            if (target == ChatTab)
                ShowDetail(new WasteOnBoard.DORBENO.Chat.ChatViewController { Session = session });
        }
        #endregion

        /// <summary>
        /// Runs on the main thread. After a log-on it detaches the tab bar and rewinds the home
        /// tab; it then drops the disposal controllers, makes the login the window's root and
        /// closes the base class's overlays and popups.
        /// </summary>
        public override void ShowLoginScreen(string msg)
        {
            InvokeOnMainThread(delegate
            {
				if (m_dorbenoLoginViewController == null)
				{
					m_dorbenoLoginViewController = new DORBENO.Login.LoginViewController();
				}
				if (loggedIn)
				{
					tabController.RemoveFromParentViewController();
					loggedIn = false;
					// what the last session opened over the home ends with it
					if (m_homeNavigationController.ViewControllers.Contains(m_dorbenoHomeViewController))
						m_homeNavigationController.PopToViewController(m_dorbenoHomeViewController, false);
				}

                // There is nothing to drop when no disposal detail was shown since the last login.
                if (m_wasteDisposalNavigationController != null)
                {
                    foreach (UIViewController c in m_wasteDisposalNavigationController.ChildViewControllers)
                    {
                        c.RemoveFromParentViewController();
                    }
                    m_wasteDisposalNavigationController.RemoveFromParentViewController();
                    m_wasteDisposalDetailViewController.RemoveFromParentViewController();
                    // With both fields null, the next disposal detail is built anew by
                    // CreateEnhancedWasteController.
                    m_wasteDisposalNavigationController = null;
                    m_wasteDisposalDetailViewController = null;
                }

				// On success, the tab bar kept in tabController becomes the root again, on the
				// main thread.
				m_dorbenoLoginViewController.Success +=
                    (sender, args) => InvokeOnMainThread(() => window.RootViewController = tabController);

                window.RootViewController = m_dorbenoLoginViewController;
				m_dorbenoLoginViewController.SetMessage(msg);
                DismissInformationView();
                DismissDownloadingMsgView();
                DismissPickJobPopup(true);
                OverlayMsg = null;
                HideBtProgressHud();
            });
        }

        /// <summary>
        /// Without a login controller this shows the login screen; otherwise only its message
        /// changes.
        /// </summary>
        public override void PushMessageToLoginScreen(string msg)
        {
            InvokeOnMainThread(delegate
           {
               if (m_dorbenoLoginViewController == null)
               {
                   this.ShowLoginScreen(msg);
               }
               else
               {
                   m_dorbenoLoginViewController.SetMessage(msg);
               }
           });
        }

		protected override void OnCurrentGpsTrackChanged()
		{
			// Null before launch has created the list, so early changes are not passed on.
			if (m_trackViewController != null)
				m_trackViewController.CurrentGpsTrack = CurrentGpsTrack;
		}

		/// <summary>
		/// The storyboard must hold a controller with this identifier and of this type; the result
		/// is used without a check.
		/// </summary>
		private void CreateTabActivityViewController()
		{
			UIStoryboard storyBoard = UIStoryboard.FromName ("WasteOnBoard", null);
			m_activityListController = storyBoard.InstantiateViewController ("ActivityRecorderListViewController") as ActivityRecorderListViewController;
			m_activityListController.Title = LocalizableString.tabBarActivity;
			m_activityListNavigationController = new UINavigationController (m_activityListController);
		}

        void CreateEnhancedWasteController()
        {
            m_wasteDisposalDetailViewController = new WasteDisposalDetailViewController();
            m_wasteDisposalNavigationController = new UINavigationController(m_wasteDisposalDetailViewController);
        }

        #region session events
        protected override void OnSessionChanged()
		{
			WireSession();
		}

		/// <summary>
		/// Puts the count of unread jobs that are not being reordered on the jobs tab; a null or
		/// empty jobs list gives 0. With 5 jobs, of which 2 are unread and not reordering and 1 is
		/// unread but reordering, the badge shows "2".
		/// </summary>
		void InformJobList(object sender, EventArgs e)
		{
            if (session == null)
                return;

            if (session.Jobs != null && session.Jobs.Count > 0)
            {
                UpdateJobBadge(session.Jobs.FindAll(i => i.LastOperation?.IsUnread == true && i.Reordering == false).Count);
            }
            else
            {
                UpdateJobBadge(0);
            }
		}

        /// <summary>
        /// The unread messages' badge and the home's cards follow the session.
        /// </summary>
        protected override void UpdateViews()
        {
            // The badge comes first, then the home cards, which exist only after the first log-on.
            UpdateUnreadMessagesBadge(m_homeNavigationController);
            m_dorbenoHomeViewController?.UpdateView();
        }

        void HandleRemoteUpdateUnreadCountChanged()
        {
        }
        #endregion
        #region showviewcontroller

        // This handles the case of an external starting point for a Job Detail, so we might have to wait for stuff to get 
        // booted up. 
        public override void ShowJobDetail(Dalvaria.WasteOnBoard.Model.Job job)
        {
            base.ShowJobDetail(job);
        }

        /// <summary>
        /// Prepares the waste disposal detail for information. It creates the detail on first use
        /// with full-screen presentation, sets its Back action, replaces its left bar button with
        /// one that asks about reordering, and loads the information. Both the Back action and the
        /// Yes answer show the bins tab, set the job position and then call back if one is given.
        /// </summary>
        public override void ShowWasteDisposalDetailController(Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalInformation information, Action back)
        {
            if (m_wasteDisposalDetailViewController == null)
            {
                CreateEnhancedWasteController();
				m_wasteDisposalNavigationController.ModalPresentationStyle = UIModalPresentationStyle.FullScreen;
            }
            // Replaced on each call, so it captures this call's information and back.
            m_wasteDisposalDetailViewController.Back = () =>
            {
                m_wasteDisposalDetailViewController.PopViewControllerAnimated(true);
                ShowReorderBinsForContainerExchange(
                     DisposalJob(information).LastExcPosition, information);

                // The disposal takes the position right after the job's last exchange: with
                // LastExcPosition 4, JobPosition becomes 5. The job is looked up again after the
                // bins tab has been shown.
                information.JobPosition = DisposalJob(information).LastExcPosition + 1;
                LogContainerExchangeCode(information);
                if (back != null)
                {
                    back();
                }
            };

			var backButton = new UIButton(new CGRect(0, 0, 80, 50));
            backButton.SetTitle(" Back", UIControlState.Normal);
            backButton.SetTitleColor(UIColor.Black,UIControlState.Normal);

			// TouchDown fires on press, before the finger is lifted, and the detail is popped
			// before the question appears.
			backButton.TouchDown += (sender, e) =>
            {
                
                Console.Write(m_jobDetailViewController.ChildViewControllers.ToString());
                m_wasteDisposalDetailViewController.NavigationController.PopViewControllerAnimated(true);
                var alert = UIAlertController.Create("Reorder positions?",
                                                     "Do you want to reorder the bins and probe exchange positions?",
                                                     UIAlertControllerStyle.Alert);

                // "No" only closes the alert; the detail has already been popped.
                alert.AddAction(UIAlertAction.Create("No", UIAlertActionStyle.Cancel, null));
                // "Yes" first shows an alert and then takes the same steps as the Back action.
                alert.AddAction(UIAlertAction.Create("Yes", UIAlertActionStyle.Destructive, _ =>
                {
					ShowAlert(" ...reordering steps", "Just a quick rearrange of the bins and probe exchange positions... \n Press OK when finished", AlertViewModel.DefaultOkText);
                    ShowReorderBinsForContainerExchange(
                        DisposalJob(information).LastExcPosition, information);

                    information.JobPosition = DisposalJob(information).LastExcPosition + 1;
                    LogContainerExchangeCode(information);
					if (back != null)
					{
						back();
					}
                }));

                PresentViewController(alert, true, null);
            };
			// Replacing the left item hides the navigation bar's standard back button on this
			// screen.
			m_wasteDisposalDetailViewController.NavigationItem.LeftBarButtonItem = new UIBarButtonItem(backButton);
            m_wasteDisposalDetailViewController.Load(information);
        }

        /// <summary>
        /// The job the disposal was made for, the first selected one of its list, as the session
        /// holds it now.
        /// </summary>
        Job DisposalJob(WasteDisposalInformation information)
        {
            // First throws InvalidOperationException when no list entry is selected or when the
            // session no longer holds a job with that number.
            var jobNumber = information.WasteDisposalJobList.First(j => j.IsSelected).Job.JobNumber;
            return session.Jobs.First(j => j.JobNumber == jobNumber);
        }

        /// <summary>
        /// Opens the bins tab, where the driver rearranges the bins after the job's last exchange.
        /// </summary>
        void ShowReorderBinsForContainerExchange(int lastExcPosition, WasteDisposalInformation information)
        {
            // The job's last exchange position and the location name are only logged; the bins tab
            // is rewound to its list and selected.
            Logger.Info(LogSource, "Reorder bins after exchange position {0} at {1}", lastExcPosition, information.WasteDisposalLocation?.Name);
            m_binsNavigationController.PopToRootViewController(false);
            m_mainController.SelectedViewController = m_binsNavigationController;
        }

        void LogContainerExchangeCode(WasteDisposalInformation information)
        {
            Logger.Info(LogSource, "Disposal at {0} takes exchange position {1}", information.WasteDisposalLocation?.Name, information.JobPosition);
        }


		/// <summary>
		/// Gives a controller a white Cancel button on the right that pops the disposal navigation
		/// stack, turns off large titles and sets its title.
		/// </summary>
		private void ShowContainerExchangeInWastedisposal(UIViewController controller)
		{
            UIButton cancelButton = new UIButton(new CGRect(0, 0, 80, 50));
            cancelButton.SetTitle(" Cancel", UIControlState.Normal);
			cancelButton.SetTitleColor(UIColor.White, UIControlState.Normal);
			cancelButton.TouchDown += (sender, e) =>
			{
				m_wasteDisposalDetailViewController.NavigationController.PopViewControllerAnimated(true);
			};

			controller.NavigationItem.RightBarButtonItem = new UIBarButtonItem(cancelButton);
			controller.NavigationItem.LargeTitleDisplayMode = UINavigationItemLargeTitleDisplayMode.Never;
			controller.Title = "Acknowledge Probe Exchange Completion";
		}

        public override void ShowWasteDisposalDetailController(Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalInformation information)
        {
            // Same as the two-argument version, with no back action.
            ShowWasteDisposalDetailController(information, null);
        }

        private void HandleUpdateUnreadChat(object sender, EventArgs e)
		{
            // Refreshes the badge and the home cards on whichever thread raised the event.
            UpdateViews();
		}
        #endregion

        #region login

        /// <summary>
        /// Calls the older login controller without a null check; the DORBENO one is checked.
        /// </summary>
        public override void DisableRecover()
		{
			InvokeOnMainThread(delegate
			{
				DismissPickJobPopup(false);
                m_loginViewController.DisableRecover();
                if (m_dorbenoLoginViewController != null)
                {
					m_dorbenoLoginViewController.DisableRecover();
                }
			});
		}

		#endregion
        /// <summary>
        /// Presents the controller modally and animated, with no completion action.
        /// </summary>
        public override void ShowBlockingPopup(UIViewController controller)
		{
			PresentViewController(controller, true, null);
		}

	    /// <summary>
	    /// Shows a cards detail panel on the home tab's navigation controller with ModalInPopover
	    /// set. One completion callback removes it at once; the other, keyed to the older home
	    /// screen, slides it down out of its own frame over 0.3 seconds before clearing the flag.
	    /// </summary>
	    public override void ShowCustomDetailPanel(UICardsDetailViewController controller)
	    {
			InvokeOnMainThread(delegate
			{
				m_homeViewController.NavigationController.ModalInPopover = true;
				controller.AddCompletionCallback(controller, new EventHandler<CancelEventArgs>((s, e) =>
				{
					m_homeViewController.NavigationController.ModalInPopover = false;
					controller.View.RemoveFromSuperview();
				}));
				controller.AddCompletionCallback(m_homeViewController, new EventHandler<CancelEventArgs>((s, e) =>
				{
					controller.MoveOut(new CoreGraphics.CGRect(0, controller.View.Frame.Height,
						controller.View.Frame.Width, controller.View.Frame.Height), 0.3,
						() => {; m_homeViewController.NavigationController.ModalInPopover = false; });
				}));
				controller.Show(m_homeNavigationController);
			});
	    }
    }
}
