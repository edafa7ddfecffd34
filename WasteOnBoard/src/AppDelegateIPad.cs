/*
 * Sets up the iPad interface as a split view: the left side is a tab bar of navigation controllers
 * and the right side is a DetailPanelView holding the map. The login controller is then presented
 * over it. When the log-on succeeds, OnSessionChanged runs WireSession, which moves the session
 * event handlers from the previously wired session to the current one, gives the session to the
 * screens and calls ShowHome to push a side-tab page onto the home tab. Job, activity and waste
 * disposal details go into the detail panel on the main thread through JobDetailHelper. Tab badges
 * count the session's unread jobs, and internal deep links select a tab by the first segment of
 * the link.
 */
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.DORBENO.CKControllers;
using WasteOnBoard.DORBENO.Login;
using System;
using System.ComponentModel;
using System.Linq;
using UIKit;
using Foundation;
using WasteOnBoard.BinSerialTracking;
using WasteOnBoard.DORBENO.Activity;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.GpsTrack;
using WasteOnBoard.Helper;
using WasteOnBoard.Home;
using WasteOnBoard.JobList;
using WasteOnBoard.Util;
using WasteOnBoard.JobDetail;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Map;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.SideTab;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using CoreGraphics;

namespace WasteOnBoard
{
	[Register("AppDelegateIPad")]
	public class AppDelegateIPad : AppDelegateCommon
	{
        /// <summary>
        /// The outlet properties below have only setters, so these backing fields are what the rest
        /// of the class reads; FinishedLaunching assigns through a property and then reads the
        /// field back.
        /// </summary>
        private UIWindow __mt_window;
        private UISplitViewController __mt_mySplit;
        private UINavigationController __mt_navigationController;
        private LoginView __mt_loginView;

        #region proper view controller stuff
        /// <summary>
        /// Position of the home tab in the array the tab bar gets in FinishedLaunching;
        /// SelectedIndex uses it at launch, so it has to change along with that array's order.
        /// </summary>
        const int IndexHomeViewController = 1;
		const int IndexJobViewController = 2;
	    /// <summary>
	    /// Stays null until FinishedLaunching sets it to the runtime type name, so any use before
	    /// launch sees null.
	    /// </summary>
	    private static string LogSource = null;

        /// <summary>
        /// Built once in FinishedLaunching and kept for the app's lifetime; the session-bound
        /// screens among them receive each new session in WireSession.
        /// </summary>
        UISplitViewController m_splitViewController = null;
		LoginView m_loginViewController = null;
	    private WasteOnBoard.DORBENO.Login.LoginViewController m_gmtloginViewController;


        UITabBarController m_masterController = null;
		MapViewController m_mapViewController = null;
		JobListViewController m_jobListViewController = null;
		TipFuelRecordListViewController m_tipFuelViewController = null;
		HomeViewController m_homeViewController = null;
		BinListViewController m_binListViewController = null;
		BinInventoryController m_binInventoryController = null;
		MapSettingsViewController m_mapSettingViewController = null;
		ActivityRecorderListViewController m_listActivity = null;

		DetailPanelView m_detailPanel = null;
		/// <summary>
		/// Created on the first ShowHome, which only happens after a log-on, so code that can run
		/// before then checks it for null.
		/// </summary>
		DORBENOHomeViewController m_dorbenoHomeViewController = null;


		/// <summary>
		/// One navigation controller per tab, each made by CreateTab with the screen as its root;
		/// SessionInformJobList and ProcessInternalDeeplink find tabs through these roots and
		/// fields.
		/// </summary>
		UINavigationController m_homeNavigationController = null;
		UINavigationController m_jobNavigationController = null;
		UINavigationController m_tipFuelNavigationController = null;
		UINavigationController m_binsNavigationController = null;
		UINavigationController m_mapSettingNavigationController = null;
		UINavigationController m_activyListNavigationController = null;
        UINavigationController m_wasteDisposalNavigationController = null;
		UINavigationController m_feedbackNavController = null;

		TrackListViewController2 m_trackListViewController2 = null;
		/// <summary>
		/// Stays null until the first ShowHome builds the side tab around the home cards and the
		/// GPS track list.
		/// </summary>
		SideTabViewController m_sideTabViewController = null;
		ActivityRecorderDetailViewController m_activityDetail = null;
        WasteOnBoard.WasteDisposalDetail.WasteDisposalDetailViewController m_wasteDisposalDetailViewController = null;

		OverLayView _overLayView;
        #endregion


        public AppDelegateIPad ()
            : base()
        {
        }

        #region outlet mapping
        [Connect ("window")]
		UIWindow window
        {
			set
            {
                __mt_window = value;
            }
        }

        [Connect ("mySplit")]
		UISplitViewController mySplit
        {
			set
            {
                __mt_mySplit = value;
            }
        }

        [Connect ("navigationController")]
		UINavigationController navigationController
        {
			set
            {
                __mt_navigationController = value;
            }
        }

        [Connect ("loginView")]
		LoginView loginView
        {
			set
            {
                __mt_loginView = value;
            }
        }

        #endregion

        #region launch
        /// <summary>
        /// The window holds the split view: its master is a tab bar of navigation controllers,
        /// its detail the panel with the map. The login screen then comes over it.
        /// </summary>
        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            // AppDelegateCommon.SharedInstance was set by the constructor.
            LogSource = GetType().Name;
            // The setter stores the new window in __mt_window, which the next line reads because
            // the property has no getter.
            window = new UIWindow(UIScreen.MainScreen.Bounds);
            Window = __mt_window;

            m_homeViewController = new HomeViewController();
            m_jobListViewController = new JobListViewController();
            m_tipFuelViewController = new TipFuelRecordListViewController();
            m_binListViewController = new BinListViewController();
            m_binInventoryController = new BinInventoryController();
            m_mapSettingViewController = new MapSettingsViewController();
            // The storyboard must hold a controller with this identifier and of this type; the
            // result is used on the next line without a check.
            m_listActivity = UIStoryboard.FromName("WasteOnBoard", null).InstantiateViewController("ActivityRecorderListViewController") as ActivityRecorderListViewController;
            // The list's EnableClick action travels with the selected activity down to
            // JobDetailHelper.ShowActivityDetail.
            m_listActivity.ActivitySelected = ba => ShowActivityDetailController(ba, m_listActivity.EnableClick);
            m_wasteDisposalDetailViewController = new WasteOnBoard.WasteDisposalDetail.WasteDisposalDetailViewController();
            // The track list starts with the track that is current at launch; later changes reach
            // it through OnCurrentGpsTrackChanged.
            m_trackListViewController2 = new TrackListViewController2 { CurrentGpsTrack = CurrentGpsTrack };
            // The tip and fuel editors come over their list, which closes them when they are saved or cancelled.
            m_tipFuelViewController.ChangeToDetail = controller => m_tipFuelViewController.PresentViewController(new UINavigationController(controller), true, null);

            // CreateTab puts the same title on the screen and on its tab item; tab order comes
            // from the array below, not from the order of these calls.
            m_mapSettingNavigationController = CreateTab(m_mapSettingViewController, LocalizableString.tabBarMapSettings);
            m_homeNavigationController = CreateTab(m_homeViewController, LocalizableString.tabBarHome);
            m_jobNavigationController = CreateTab(m_jobListViewController, LocalizableString.tabBarJobs);
            m_tipFuelNavigationController = CreateTab(m_tipFuelViewController, LocalizableString.tabBarTipFuel);
            m_binsNavigationController = CreateTab(m_binListViewController, LocalizableString.tabBarBins);
            m_activyListNavigationController = CreateTab(m_listActivity, LocalizableString.tabBarActivity);
            m_wasteDisposalNavigationController = CreateTab(m_wasteDisposalDetailViewController, LocalizableString.tabBarWasteDisposal);
            m_feedbackNavController = CreateTab(new WasteOnBoard.DORBENO.Feedback.AppFeedbackViewController(), LocalizableString.tabBarFeedback);

            // Home and jobs stand at their tab indexes.
            m_masterController = new UITabBarController();
            m_masterController.ViewControllers = new UIViewController[] {
                m_mapSettingNavigationController, m_homeNavigationController, m_jobNavigationController,
                m_tipFuelNavigationController, m_binsNavigationController, m_activyListNavigationController,
                m_wasteDisposalNavigationController, m_feedbackNavController };
            // Index 1 is m_homeNavigationController in the array above, so the app opens on the
            // home tab.
            m_masterController.SelectedIndex = IndexHomeViewController;
            navigationController = m_homeNavigationController;

            m_detailPanel = new DetailPanelView();
            m_detailPanel.Parent = m_masterController;
            // Lets the panel recompute the tab badges the same way a job list event does.
            m_detailPanel.RefreshJobList = () => SessionInformJobList(this, EventArgs.Empty);
            m_mapViewController = m_detailPanel.Map;
            // The panel may already provide a map; if not, a new one becomes its first controller,
            // so m_mapViewController is set before WireSession gives it the session.
            if (m_mapViewController == null)
            {
                m_mapViewController = new MapViewController();
                m_detailPanel.PushViewController(m_mapViewController, false);
            }

            m_splitViewController = new UISplitViewController();
            // Master first, detail second; ShowCustomDetailPanel reads the master through index 0.
            m_splitViewController.ViewControllers = new UIViewController[] { m_masterController, m_detailPanel };
            mySplit = m_splitViewController;

            m_loginViewController = new LoginView();
            loginView = m_loginViewController;

            // The login screen shows the session made here; the login wires its handlers.
            CreateSession();
            m_gmtloginViewController = new LoginViewController();
            // Success leads to WireSession. ShowLoginScreen adds its own Success handler that
            // dismisses the login, and both run on a successful log-on.
            m_gmtloginViewController.Success += (sender, args) => OnSessionChanged();
            // Without a license session, the login controller keeps whatever license session it
            // already had.
            if (LicenseSession != null)
                m_gmtloginViewController.LicenseSession = LicenseSession;

            // The split view must be the window's root and visible before ShowLoginScreen presents
            // the login from it.
            __mt_window.RootViewController = m_splitViewController;
            __mt_window.MakeKeyAndVisible();

            ShowLoginScreen(null);
            return true;
        }

        /// <summary>
        /// Gives a screen the tab title and wraps it as the root of a new navigation controller
        /// whose tab item carries the same title.
        /// </summary>
        static UINavigationController CreateTab(UIViewController controller, string title)
        {
            controller.Title = title;
            var nav = new UINavigationController(controller);
            nav.TabBarItem.Title = title;
            return nav;
        }

        /// <summary>
        /// The session whose events currently point at this delegate's handlers; null before the
        /// first log-on and again once a log-out has been wired.
        /// </summary>
        Dalvaria.WasteOnBoard.Model.Session m_wiredSession;

        /// <summary>
        /// Moves the handlers from the last session to the current one and gives the screens the
        /// session.
        /// </summary>
        void WireSession()
        {
            // Repeated calls for the session that is already wired do nothing, so handlers are
            // moved once per session change.
            if (m_wiredSession == session)
                return;
            MoveSessionHandlers(m_wiredSession, session, SessionInformJobList, HandleUpdateUnreadChat, HandleRemoteUpdateUnreadCountChanged);
            m_wiredSession = session;
            // A null session only detaches the handlers; the screens keep the session they last
            // received.
            if (session == null)
                return;
            m_jobListViewController.Session = session;
            m_mapSettingViewController.Session = session;
            m_mapViewController.Session = session;
            m_detailPanel.Session = session;
            m_binListViewController.Session = session;
            m_wasteDisposalDetailViewController.Session = session;
            // The map and its settings tab share the driver's map settings.
            var mapSettings = new MapSettings(session.DriverId);
            // The callback is empty, so nothing here waits for the retrieval before the settings
            // are assigned.
            mapSettings.Retrieve(() => { });
            m_mapViewController.MapSettings = mapSettings;
            m_mapSettingViewController.Settings = mapSettings;
            // Runs last, once every screen has the session.
            ShowHome();
        }

        /// <summary>
        /// After the log-on the home tab shows the side tab: the DORBENO home's cards and the GPS
        /// tracks (the one recording first). What a card opens goes into the detail panel.
        /// </summary>
        void ShowHome()
        {
            // The side tab and its pages are built only on the first call; later calls reuse them
            // and only refresh the session.
            if (m_dorbenoHomeViewController == null)
            {
                m_dorbenoHomeViewController = new DORBENOHomeViewController(session) { ChangeDetail = ShowDetail };
                m_sideTabViewController = new SideTabViewController { Title = LocalizableString.tabBarHome };
                // Only the page of the selected tab shows; it appears then (the GPS tracks fill their list).
                m_sideTabViewController.SelectedItemChanged += (sender, e) => {
                    // OldItem is null on the first selection, when no page was shown before.
                    if (e.OldItem != null)
                        e.OldItem.ContentView.Hidden = true;
                    e.NewItem.ContentView.Hidden = false;
                    // The pages are only hidden and shown, not presented, so UIKit sends no
                    // appearance call and ViewWillAppear is called by hand; the page is found as
                    // the child whose view is the new content view.
                    m_sideTabViewController.ChildViewControllers.FirstOrDefault(c => c.View == e.NewItem.ContentView)?.ViewWillAppear(false);
                };
                // Order matters: AddSideTab numbers pages by the count of existing tabs, so the
                // home cards get index 0 and stay visible, while the GPS tracks get index 1 and
                // start hidden.
                AddSideTab(m_dorbenoHomeViewController, LocalizableString.tabBarHome);
                AddSideTab(m_trackListViewController2, TextConstants.GetText("GPS tracks"));
                Canvas.Tabs = m_sideTabViewController;
            }
            m_dorbenoHomeViewController.Session = session;
            m_dorbenoHomeViewController.UpdateView();
            // the older home is under it, also where the older form's log-on had taken its place
            if (m_homeNavigationController.ViewControllers[0] != m_homeViewController)
                m_homeNavigationController.SetViewControllers(new UIViewController[] { m_homeViewController }, false);
            // The check keeps repeated calls, such as a home deep link, from pushing the side tab
            // on top of itself.
            if (m_homeNavigationController.TopViewController != m_sideTabViewController)
                m_homeNavigationController.PushViewController(m_sideTabViewController, false);
            m_masterController.SelectedViewController = m_homeNavigationController;
        }

        /// <summary>
        /// Adds one page to the side tab. The button's Tag and the item's Index are the tab count
        /// before adding, for example 0 for the first page and 1 for the second, and only the first
        /// page starts visible.
        /// </summary>
        void AddSideTab(UIViewController page, string title)
        {
            var button = new UIButton { Tag = m_sideTabViewController.TabItems.Count };
            button.SetTitle(title, UIControlState.Normal);
            m_sideTabViewController.AddChildViewController(page);
            page.View.Hidden = m_sideTabViewController.TabItems.Count > 0;
            m_sideTabViewController.AddTab(new SideTabItem(button, page.View, ViewLocation.FullScreen) { Index = (int)button.Tag });
        }

        /// <summary>
        /// A screen the home or the tip and fuel list opens comes in the detail panel.
        /// </summary>
        void ShowDetail(UIViewController controller)
        {
            // Pushes, animated, on top of whatever the panel shows; ShowLoginScreen pops the panel
            // back to its root.
            m_detailPanel.PushViewController(controller, true);
        }
        #endregion

        void HandleDoneRestoreSession(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Null before FinishedLaunching has created the track list; in that case the change is not
		/// passed on.
		/// </summary>
		protected override void OnCurrentGpsTrackChanged()
		{
			if (m_trackListViewController2 != null)
				m_trackListViewController2.CurrentGpsTrack = CurrentGpsTrack;
		}

		#region session events
		protected override void OnSessionChanged()
		{
			WireSession();
		}

		/// <summary>
		/// Counts the session's jobs whose last operation is unread and which are not being
		/// reordered, and puts that count on the jobs, home and bins tabs. With 3 such jobs each
		/// tab shows "3"; with none, null clears the badge.
		/// </summary>
		void SessionInformJobList(object sender, EventArgs e)
		{
			if (session == null)
				return;

			// IsUnread == true treats a job with no last operation as read.
			var jobChecked = session.Jobs.FindAll(i => i.LastOperation?.IsUnread == true && i.Reordering == false);

			foreach (var rootViewController in m_masterController.ViewControllers)
			{
				var nav = rootViewController as UINavigationController;

				if (nav != null)
				{
				    // Each tab is recognised by the type of its root controller; every tab was
				    // built with one root, so index 0 exists.
				    var jobVc = nav.ViewControllers[0] as JobListViewController;

				    if (jobVc != null)
						jobVc.TabBarItem.BadgeValue = jobChecked.Count > 0 ? jobChecked.Count.ToString() : null;

					var homevc = nav.ViewControllers[0] as HomeViewController;
					
					if (homevc != null)
						homevc.TabBarItem.BadgeValue = jobChecked.Count > 0 ? jobChecked.Count.ToString() : null;

					var binvc = nav.ViewControllers[0] as BinListViewController;

					if (binvc != null)
						binvc.TabBarItem.BadgeValue = jobChecked.Count > 0 ? jobChecked.Count.ToString() : null;
				}
			}
		}

		/// <summary>
		/// The home tab's unread badge updates on the calling thread, while the cards and job
		/// badges are refreshed on the main thread afterwards.
		/// </summary>
		void HandleUpdateUnreadChat(object sender, EventArgs e)
		{
			UpdateUnreadMessagesBadge(m_homeNavigationController);
			BeginInvokeOnMainThread(UpdateViews);
		}

		void HandleRemoteUpdateUnreadCountChanged(object sender, EventArgs e)
		{
		}
		#endregion
		#region viewControllers

		/// <summary>
		/// Shows a cards detail panel over the split view on the main thread, with ModalInPopover
		/// set while it is up. One completion callback removes it directly; the other slides it
		/// down before clearing the flag.
		/// </summary>
		public override void ShowCustomDetailPanel(UICardsDetailViewController controller)
		{
			InvokeOnMainThread(delegate
			{
				// Resolves to the master side's root controller when the master is a navigation
				// controller; otherwise the ?. chain gives null.
				var splitChild = (__mt_mySplit.ViewControllers[0] as UINavigationController)?.ViewControllers[0];
				var splitp = __mt_mySplit?.ModalPresentationStyle ?? UIModalPresentationStyle.Custom;

				__mt_mySplit.ModalInPopover = true;
				controller.AddCompletionCallback(controller, new EventHandler<CancelEventArgs>((s, e) =>
				{
					__mt_mySplit.ModalInPopover = false;
					controller.View.RemoveFromSuperview();
				}));
				controller.AddCompletionCallback(splitChild, new EventHandler<CancelEventArgs>((s, e) =>
				{
					// The target frame starts at the view's own height, so over 0.3 seconds a
					// panel 700 points tall moves to y = 700, just below its current place.
					controller.MoveOut(new CoreGraphics.CGRect(0, controller.View.Frame.Height,
						controller.View.Frame.Width, controller.View.Frame.Height), 0.3,
						() => {; __mt_mySplit.ModalInPopover = false; });
				}));
				controller.Show(__mt_mySplit);
			});
		}

		public override void ShowJobDetail(Dalvaria.WasteOnBoard.Model.Job job)
		{
		    // InvokeOnMainThread lets callers on any thread show a job; the detail goes into the
		    // detail panel with the current session.
		    InvokeOnMainThread(() => JobDetail.JobDetailHelper.ShowJobDetail(job, m_detailPanel, session));
		}

		public void ShowActivityDetailController(Dalvaria.WasteOnBoard.Model.Activity.BaseActivity ba, Action<Dalvaria.WasteOnBoard.Model.Activity.BaseActivity, bool> enableClick)
		{
            InvokeOnMainThread(() => JobDetail.JobDetailHelper.ShowActivityDetail(ba, enableClick, m_detailPanel, session));
		}

		public override void ShowWasteDisposalDetailController(Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalInformation information)
		{
            InvokeOnMainThread(() => JobDetail.JobDetailHelper.ShowWasteDisposalDetail(information, m_detailPanel, session));
		}

        /// <summary>
        /// Same as the overload above, with back handed on to the disposal detail.
        /// </summary>
        public override void ShowWasteDisposalDetailController(Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalInformation information, Action back)
        {
            InvokeOnMainThread(() => JobDetail.JobDetailHelper.ShowWasteDisposalDetail(information, m_detailPanel, session, back));
        }

        /// <summary>
        /// The detail panel, on the right of the split view, takes touches or not.
        /// </summary>
        public void EnableOrDisableRightScreen(bool enable)
		{
			// Applies to the whole panel, map included.
			m_detailPanel.View.UserInteractionEnabled = enable;
		}

		/// <summary>
		/// The home's cards and the tabs' badges follow the session.
		/// </summary>
		protected override void UpdateViews()
		{
			// The home cards exist only after the first log-on, hence the null check; the job
			// badges are recomputed either way.
			m_dorbenoHomeViewController?.UpdateView();
			SessionInformJobList(this, EventArgs.Empty);
		}

		/// <summary>
		/// A link opens the tab it names; the chat opens beside the home.
		/// </summary>
		protected internal override void ProcessInternalDeeplink(string deeplink)
		{
			// Only the first segment before DeeplinkParamseparator picks the tab; the rest of the
			// link is not read here.
			var target = deeplink.Split(DeeplinkParamseparator)[0];
			var tab = target == HomeTab || target == ChatTab ? m_homeNavigationController
				: target == OrdersTab ? m_jobNavigationController
				: target == DisposalTab ? m_wasteDisposalNavigationController
				: target == ActivityTab ? m_activyListNavigationController
				: target == FeedBackTab ? m_feedbackNavController : null;
			// Targets that name no tab here are left to the base class.
			if (tab == null)
			{
				base.ProcessInternalDeeplink(deeplink);
				return;
			}
			m_masterController.SelectedViewController = tab;
			// The home is the side tab, also where the older home was shown under it.
			if (target == HomeTab && session != null)
				ShowHome();
			// The chat is pushed into the detail panel while the home tab is selected on the left.
			if (target == ChatTab)
				ShowDetail(new WasteOnBoard.DORBENO.Chat.ChatViewController { Session = session });
		}
        #endregion

        #region login

        /// <summary>
        /// Presents the controller modally and animated, with no completion action.
        /// </summary>
        public override void ShowBlockingPopup(UIViewController controller)
		{
			PresentViewController(controller, true, null);
		}

		/// <summary>
		/// Runs on the main thread. It reuses or creates the login controller, pops the detail
		/// panel, presents the login full screen from the split view, shows the message and closes
		/// the base class's overlays and popups.
		/// </summary>
		public override void ShowLoginScreen(string msg)
		{
		    InvokeOnMainThread(delegate
			{
				if (m_gmtloginViewController == null)
				{
					m_gmtloginViewController = new LoginViewController();
				}

				m_gmtloginViewController.ModalPresentationStyle = UIModalPresentationStyle.FullScreen;
				// what the last session opened in the detail panel ends with it
				m_detailPanel.PopToRootViewController(false);
				// A successful log-on dismisses the login from the split view on the main thread.
				m_gmtloginViewController.Success +=
                    (sender, args) => InvokeOnMainThread(() => m_splitViewController.DismissViewController(true, null));

				m_splitViewController.PresentViewController(m_gmtloginViewController, true, null);
				// The message is set after presenting; at launch it is null.
				m_gmtloginViewController.SetMessage(msg);

                DismissInformationView();
                DismissDownloadingMsgView();
                DismissPickJobPopup(true);
               
                OverlayMsg = null;
                HideBtProgressHud();
            });

		}

		/// <summary>
		/// With no login controller yet, this shows the login screen with the message; otherwise it
		/// only changes the message and presents nothing.
		/// </summary>
		public override void PushMessageToLoginScreen(string msg)
		{
			InvokeOnMainThread(delegate
			{
				if (m_gmtloginViewController == null)
				{
                    ShowLoginScreen(msg);
				}
				else
				{
					m_gmtloginViewController.SetMessage(msg);
				}
			});
		}

		/// <summary>
		/// m_loginViewController is assigned at launch, so it is called without a check, while the
		/// newer login controller is checked.
		/// </summary>
		public override void DisableRecover()
		{
			InvokeOnMainThread(delegate
			{
				DismissPickJobPopup(false);
                m_loginViewController.DisableRecover();
                if (m_gmtloginViewController != null)
                {
					m_gmtloginViewController.DisableRecover();
                }
			});
		}

		#endregion
	}
}
