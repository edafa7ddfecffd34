/*
 * Pairs a job list, inside a navigation controller, with a new map as a split view that serves as
 * one sidebar item. Deep link segments "order" and "map" act on it, and RefreshList reloads the
 * job list.
 */
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;
using WasteOnBoard.JobList;
using Dalvaria.WasteOnBoard.UILib.ExtensionMethods;

namespace WasteOnBoard.DORBENO.CKControllers
{
    public sealed class CKOrderController : UISplitViewController, ICKBadgeSidebarItem
    {
        /// <summary>
        /// ProcessDeeplink matches these exactly, with case counting.
        /// </summary>
        public const string DeeplinkOrder = "order";
        public const string DeeplinkMap = "map";

        readonly JobListViewController _master;
        readonly DetailPanelView _detail;

        public CKOrderController(Dalvaria.WasteOnBoard.Model.Session session, DetailPanelView panel)
        {
            var map = new Map.MapViewController();
            _master = new JobListViewController();
            _detail = panel;
            // Index 0 is the navigation controller that ProcessDeeplink and RefreshList cast back
            // to; the map is the detail side.
            ViewControllers = new UIViewController[] { new UINavigationController(_master), map };
            // FirstTime is static, so setting it affects every MapViewController, not only this
            // item's map.
            Map.MapViewController.FirstTime = true;
        }

        public Dalvaria.WasteOnBoard.Model.Session Session
        {
            set
            {
            }
        }

        #region ICKBadgeSidebarItem

        public CKSideBarItem BarItem { get; set; }

        public UIViewController Controller
        {
            get
            {
                    return this;
            }
        }

        /// <summary>
        /// The app delegate reads this to offer deep links to the selected item first.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Compared with the first deep link segment and with badge tab names.
        /// </summary>
        public string Name { get; set; } 

        // Each segment is offered, as the app delegate offers them.
        public bool TryDeeplink(System.Collections.Generic.List<string> args) => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(args, ProcessDeeplink)).Contains(true);

        public string BadgeText { get; set; } 
        #endregion

        /// <summary>
        /// "order" shows the job list at its root, "map" has the map (the detail) fit all jobs again; other segments are not handled.
        /// </summary>
        public bool ProcessDeeplink(string deeplink)
        {
            // Index 0 is the navigation controller set up in the constructor.
            var nvc = ViewControllers[0] as UINavigationController;
            switch (deeplink)
            {
                case DeeplinkOrder:
                    nvc.PopToRootViewController(false);
                    return true;
                case DeeplinkMap:
                    // Only sets the static flag and reports the segment as handled.
                    Map.MapViewController.FirstTime = true;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reloads the master's root, which must still be the JobListViewController from the
        /// constructor.
        /// </summary>
        public void RefreshList()
        {
            var nvc = ViewControllers[0] as UINavigationController;
            var jlvc = nvc.ViewControllers[0] as JobListViewController;
            jlvc.ForceReload();
        }

    }
}
