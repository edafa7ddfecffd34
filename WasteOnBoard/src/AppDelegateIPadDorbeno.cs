/*
 * An iPad app delegate built around a sidebar controller, _mainController, whose children are
 * navigation controllers rooted in ICKBadgeSidebarItem screens. The constructor installs
 * process-wide broadcast and document-saver handlers on MessageProcessing. The login controller is
 * made the window's root; RouteAndProceedToNextScreen swaps in the sidebar once a session exists,
 * or shows the login again without one. Badges and deep links find their sidebar item by comparing
 * its Name with a tab name or with the first link segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using CoreGraphics;
using Foundation;
using UIKit;
using WasteOnBoard.Helper;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;
using Dalvaria.WasteOnBoard.UILib.SideTab;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.DORBENO.CKControllers;
using WasteOnBoard.DORBENO.Login;
using WasteOnBoard.GpsTrack;
using WasteOnBoard.Helper;
using WasteOnBoard.JobDetail;
using WasteOnBoard.JobList;
using WasteOnBoard.Map;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Util;
using WasteOnBoard.WasteDisposalDetail;

namespace WasteOnBoard
{
	[Register("AppDelegateIPadDorbeno")]
	public class AppDelegateIPadDorbeno : AppDelegateCommon
	{
		const int VisibleMenuSize = 7;
        private const string Logsource = "appdelegate dorbeno";
        /// <summary>
        /// Passed to ShowLoginScreen where no message is to be shown.
        /// </summary>
        private const string NoMessage = null;
        private LoginViewController _gmtloginViewController;
        private CKBagdeSideBarController _mainController;
        private OverLayView _overlay;
        private LoginView _wasteEdgeLoginViewController;
        private MapViewController _mapViewController;
        private DetailPanelView _detailPanel;

        public AppDelegateIPadDorbeno()
		{
			// These are static assignments, so they act for all message processing and are
			// replaced by any later assignment.
			Dalvaria.WasteOnBoard.DataAccess.DirectSoap.MessageProcessing.BroadCast = new DORBENO.MomServer.BroadCastFeature();
			Dalvaria.WasteOnBoard.DataAccess.DirectSoap.MessageProcessing.DocumentSaver = new DORBENO.DocumentSaver();
		}

	    /// <summary>
	    /// A plain auto-property override; the methods below read it for the root controller and
	    /// for the panel sizes.
	    /// </summary>
	    public override UIWindow Window { get; set; }

		protected override void OnCurrentGpsTrackChanged()
		{
		}

		void SessionInformJobList(object sender, EventArgs e)
		{
		}

		void HandleUpdateUnreadChat(object sender, EventArgs e)
		{
		}

		private void UpdateUnreadJobList(object sender, EventArgs e)
		{
		}

		private void UpdateUnreadJobList()
		{
            UpdateUnreadJobList(null, null);
		}

		protected override void OnSessionChanged()
		{
		}


        protected override void UpdateViews()
        {
        }

        /// <summary>
        /// A count of 0 or less clears the badge with null; 5 shows "5".
        /// </summary>
        private void UpdateBadge(string tab, int value)
        {
            UpdateBadge(tab, value > 0 ? value.ToString() : null);
        }

        /// <summary>
        /// On the main thread, sets the text on every sidebar item whose Name equals tab exactly;
        /// children whose root is not a badge item are skipped.
        /// </summary>
        private void UpdateBadge(string tab, string value)
        {
            InvokeOnMainThread(delegate
            {
                foreach (var rootViewController in _mainController.ChildViewControllers.OfType<UINavigationController>())
                {
                    var controller = rootViewController.ViewControllers.FirstOrDefault() as ICKBadgeSidebarItem;
                    if (controller == null)
                        continue;
                    if (controller.Name != tab)
                        continue;
                    controller.BadgeText = value;
                }
            });
        }

        protected internal override async void ProcessInternalDeeplink(string deeplink)
        {
            // If the we are already showing the screen, just load the new details
            var deeplinks = new List<string>(deeplink.Split(';'));
            // First pass: if the selected item is a CKOrderController that handles any segment,
            // the link is done and the selection does not change.
            foreach (var controller in _mainController.ChildViewControllers.OfType<UINavigationController>())
            {
                var badgeSidebarItem = controller.ViewControllers.FirstOrDefault() as ICKBadgeSidebarItem;
                if (badgeSidebarItem == null)
                    continue;
                if (!badgeSidebarItem.IsSelected)
                    continue;
                var orderController = badgeSidebarItem as CKOrderController;
                // ToList runs ProcessDeeplink for every segment before Contains looks, so
                // "order;map" performs both actions rather than stopping after the first.
                if (orderController != null && deeplinks.Select(s => orderController.ProcessDeeplink(s)).ToList().Contains(true))
                    return;
            }

            // The sidebar is refreshed before the second pass, which looks for the item named by
            // the first segment.
            _mainController.Refresh();

            foreach (var controller in _mainController.ChildViewControllers.OfType<UINavigationController>())
            {
                var badgeSidebarItem = controller.ViewControllers.FirstOrDefault() as ICKBadgeSidebarItem;
                if (badgeSidebarItem == null)
                    continue;
                // Compares against the first segment, which names the sidebar item.
                if (badgeSidebarItem.Name == deeplinks[0])
                {
                    // Selects the sidebar entry by the navigation controller's position among the
                    // main controller's view controllers.
                    _mainController.SelectedIndex = Array.IndexOf(_mainController.ViewControllers, controller);
                    // A one-segment link only changes the selection.
                    if (deeplinks.Count < 2) { return; }
                    deeplinks.RemoveAt(0);
                    // Give the app a second to load the view controller
                    await Task.Delay(500);
                    // A link such as name;order selects the item called name and, after the delay,
                    // offers just "order" onward.
                    deeplink = String.Join(";", deeplinks);
                    // The visible screen gets the remaining segments first; the item itself, if it
                    // is a CKOrderController, gets them only when the screen declines.
                    if (controller.VisibleViewController != null && controller.VisibleViewController is IExternalAppDelegateHandlerController)
                    {
                        var eadh = controller.VisibleViewController as IExternalAppDelegateHandlerController;
                        if (eadh.ProcessDeeplink(deeplink)) { return; }

                    }
                    if (badgeSidebarItem is CKOrderController && ((CKOrderController)badgeSidebarItem).ProcessDeeplink(deeplink))
                    {
                        return;
                    }
                    // Whatever the outcome, the search ends at the first item whose name matches.
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the detail panel once, adds its view straight onto the window and starts it in
        /// preview; later calls return at once.
        /// </summary>
        private void CreateDetailPanel()
        {
            if (_detailPanel != null)
                return;

            _detailPanel = new DetailPanelView();
            // Both layouts leave 55 points of the window height free. With a window 1024 points
            // high the panel is 969 high, DetailPanelView.Width wide in preview and 768 wide in
            // full.
            _detailPanel.LayoutPreview += (sender, args) => args.Size = new SizeF(DetailPanelView.Width, (float)Window.Bounds.Height - 55);
            _detailPanel.LayoutFull += (sender, args) => args.Size = new SizeF(768, (float)Window.Bounds.Height - 55); 
            _detailPanel.DisplayState = DetailPanelView.State.Preview;
            Window.AddSubview(_detailPanel.View);
        }

        /// <summary>
        /// Replaces the window's root with the login controller instead of presenting over the
        /// current screen, then shows the message and closes the base class's overlays and popups.
        /// </summary>
        public override void ShowLoginScreen(string msg)
        {
            InvokeOnMainThread(delegate
            {
                if (_gmtloginViewController == null)
                {
                    _gmtloginViewController = new LoginViewController();
                }

                Window.RootViewController = _gmtloginViewController;
                _gmtloginViewController.SetMessage(msg);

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
                if (_gmtloginViewController == null)
                {
                    ShowLoginScreen(msg);
                }
                else
                {
                    _gmtloginViewController.SetMessage(msg);
                }
            });
        }

        void PreLoadMapView()
        {
        }

        public void EnableOrDisableRightScreen(bool enable)
        {

        }

        public override void ShowJobDetail(Dalvaria.WasteOnBoard.Model.Job job)
        {
        }

        void ShowChat()
        {
        }

        /// <summary>
        /// Opens the feedback form for the session in a popover anchored to an empty rectangle on
        /// the sidebar's view, with a black navigation bar.
        /// </summary>
        void ShowVirBtnClick(object a, EventArgs c)
        {
            var feedbackForm = new DORBENO.Feedback.AppFeedbackViewController(Session);

            var navcontroller = new UINavigationController(feedbackForm);
            navcontroller.NavigationBar.BarStyle = UIBarStyle.Black;
            new UIPopoverController(navcontroller).PresentFromRect(CGRect.Empty, _mainController.View, UIPopoverArrowDirection.Left, true);
        }

        void OpenHealthCheckBtnClick(object a, EventArgs c)
        {
            OpenHealthCheck();
        }

        /// <summary>
        /// The vehicle health check is the visible inspection, started from the last odometer reading.
        /// </summary>
        void OpenHealthCheck()
        {
            // Starts from 0 when there is no report or the report has no odometer value.
            var odometer = Session.VirReport == null ? 0 : Session.VirReport.OdoMeter ?? 0;
            ShowBlockingPopup(new DORBENO.Home.VisibleInspectionController(Session, odometer));
        }

        void ShowChatClick(object a, EventArgs c)
        {
            ShowChat();
        }

        void OverlayForward(object sender, EventArgs args)
        {
            RouteAndProceedToNextScreen(Session);
        }

        /// <summary>
        /// Without a session the driver logs in again; with one the sidebar screens are shown.
        /// </summary>
        void RouteAndProceedToNextScreen(Session current)
        {
            if (current == null)
                ShowLoginScreen(NoMessage);
            else
                Window.RootViewController = _mainController;
        }

        private void ShowBintuff()
        {
            // Presents the bin list modally, animated.
            PresentViewController(new BinSerialTracking.BinListViewController(), true, null);
        }

        private void ShowWasteEdgeLoginView()
        {
            // Goes through ShowLoginScreen with no message, which replaces the window's root.
            ShowLoginScreen(NoMessage);
        }


        private void ShowEnhancedWasteController()
        {
        }
    }
}
