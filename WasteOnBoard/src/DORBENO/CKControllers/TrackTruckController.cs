/*
 * Four split-view controllers that each serve as a badge sidebar item, keeping a master in column
 * 0 and a detail in column 1 of ViewControllers. Each overrides ShowViewController without calling
 * base, so show requests from its children either swap a column or are ignored. The truck-activity
 * and home controllers do not replace a navigation detail whose top is a
 * BiodryRouteViewController; they set IsRoute on it and pop it to root. The waste-disposal
 * controller swaps the master column instead. Each Session setter forwards a new session only to
 * the children it can still identify by type.
 */
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;
using WasteOnBoard.DORBENO.Activity;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.GpsTrack;
using WasteOnBoard.WasteDisposalDetail;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;

namespace WasteOnBoard.DORBENO.CKControllers
{
    /// <summary>
    /// Shows an activity recorder list as master and a detail chosen per activity type or per show
    /// request.
    /// </summary>
    public sealed class CKTruckActivityController : UISplitViewController, ICKBadgeSidebarItem
    {
        public CKSideBarItem BarItem { get; set; }

        /// <summary>
        /// Built once in the constructor; it is the only child that receives later sessions.
        /// </summary>
        readonly ActivityRecorderListViewController Master;
        /// <summary>
        /// Only GetDetailByActivity assigns it; ShowViewController passes its controller straight
        /// through and does not store it here.
        /// </summary>
        UIViewController Detail;
        public UIViewController Controller { get { return this; } }

        public bool IsSelected { get; set; }

        public string BadgeText { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The Count check runs first, so an empty list returns false instead of throwing; with
        /// Name "truck", ["truck", "break"] matches.
        /// </summary>
        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

        public const string ShowBreak = "break";

        public CKTruckActivityController(Session session)
        {
            Master = new ActivityRecorderListViewController(session);
            // An empty placeholder fills column 1 so that SwitchDetailView can read
            // ViewControllers[1] from the start.
            ViewControllers = new[] { Master, new UIViewController() };
        }

        public Session Session
        {
            set
            {
                // Only the master list is updated; the current detail keeps whatever session it
                // had.
                Master.Session = value;
            }
        }

        /// <summary>
        /// Picks a detail for an activity: Driving gets a new BiodryRouteViewController built with
        /// false, and every other type except End gets an empty placeholder.
        /// </summary>
        void GetDetailByActivity(ActivityType type)
        {
            // End leaves the current detail in place and skips SetDetail.
            if (type == ActivityType.End) return;

            switch (type)
            {
                case ActivityType.Driving:
                    Detail = new BiodryRouteViewController(false);
                    break;
                default:
                    Detail = new UIViewController();
                    break;
            }

            SetDetail();
        }

        void SetDetail()
        {
            SwitchDetailView(Detail);
        }

        void SwitchDetailView(UIViewController controller)
        {
            UINavigationController nav = null;

            // Any other kind of detail, including the initial placeholder, leaves nav null, which
            // forces the swap below.
            if (ViewControllers[1] is UINavigationController)
                nav = (UINavigationController)ViewControllers[1];

            // The detail is replaced by the master paired with the new controller, unless an
            // existing route view is on top of the navigation detail.
            if (nav == null || !(nav.TopViewController is BiodryRouteViewController))
            {
                // switch detail view
                ViewControllers =
                    ViewControllers[0]
                    .Arr(controller);
            }
            else
            {
                // update route view, if hierarchy already contains one
                var top = (BiodryRouteViewController)nav.TopViewController;

                // In this branch the requested controller is dropped; the existing route view is
                // reused, flagged as a route and shown at the root without animation.
                top.IsRoute = true;
                nav.PopToRootViewController(false);
            }
        }

        /// <summary>
        /// Every show request from a child goes to the detail column.
        /// </summary>
        public override void ShowViewController(UIViewController vc, Foundation.NSObject sender)
        {
            SwitchDetailView(vc);
        }
    }

    /// <summary>
    /// Pairs a track list master with a second track view that shares the master's CurrentGpsTrack.
    /// </summary>
    public sealed class CKFeedbackController : UISplitViewController, ICKBadgeSidebarItem
    {
        public CKSideBarItem BarItem { get; set; }

        readonly UIViewController Master;
        readonly UIViewController Detail;
        public UIViewController Controller { get { return this; } }

        public bool IsSelected { get; set; }

        public string BadgeText { get; set; }

        public string Name { get; set; }

        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

        public CKFeedbackController(Session session)
        {
            Master = new TrackListViewController(session);
            // The detail takes the master's CurrentGpsTrack at construction, before any session is
            // set here.
            Detail = new TrackListViewController2 { CurrentGpsTrack = ((TrackListViewController)Master).CurrentGpsTrack };

            ViewControllers = Master.Arr(Detail);
        }

        /// <summary>
        /// The track is copied before the master gets the new session, so the detail receives the
        /// track the master held under the previous session. The copy targets the constructor's
        /// detail even after a show request has put another controller in column 1.
        /// </summary>
        public Session Session
        {
            set
            {
                ((TrackListViewController2)Detail).CurrentGpsTrack = ((TrackListViewController)Master).CurrentGpsTrack;
                ((TrackListViewController)Master).Session = value;
            }
        }

        public override void ShowViewController(UIViewController vc, Foundation.NSObject sender)
        {
           SwitchDetailView(vc);
        }

        void SwitchDetailView(UIViewController controller)
        {
            // Unlike the truck-activity controller, this always replaces the detail, with no
            // route-view check.
            ViewControllers =
                    ViewControllers[0]
                    .Arr(controller);
        }
    }

    /// <summary>
    /// Shows a tip/fuel record list as master and, when a route is current, a waste-disposal
    /// detail.
    /// </summary>
    public sealed class CKWasteDisposal : UISplitViewController, ICKBadgeSidebarItem
    {
        public CKSideBarItem BarItem { get; set; }

        UIViewController Master;
        UIViewController Detail;
        public UIViewController Controller { get { return this; } }

        public bool IsSelected { get; set; }

        public string BadgeText { get; set; }

        public string Name { get; set; }

        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

        public const string CurrentDisposal = "currentdisposal";

        public CKWasteDisposal(Session session)
        {                                                     
            // Both branches build the same master; only the detail depends on the route. Without a
            // route, column 1 holds an empty placeholder.
            if (session.CurrentRoute == null)
            {
                this.Master = new TipFuelRecordListViewController { Session = session };   
                Detail = new UIViewController();
            }
            else
            {
                Detail = new WasteDisposalDetailViewController { Session = session };
               
                Master = new TipFuelRecordListViewController { Session = session };      
            }

            ViewControllers = Master.Arr(Detail);
        }

        public Session Session
        {
            set
            {
                // Column 1 is never swapped in this class and holds the constructor's detail, so
                // sessions are forwarded only when a route existed at construction.
                if (ViewControllers[1] is WasteDisposalDetailViewController)
                {
                    ((WasteDisposalDetailViewController)Detail).Session = value;
                }                                

                // The master gets the session only when it is still a record list and the detail
                // is the waste-disposal view.
                if ((ViewControllers[0] is TipFuelRecordListViewController) && (ViewControllers[1] is WasteDisposalDetailViewController))
                {
                    var masterController = (TipFuelRecordListViewController)(ViewControllers[0]);
                    masterController.Session = value;
                }
            }
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }

        /// <summary>
        /// Despite the name, this replaces the master (column 0) and keeps the current detail in
        /// column 1.
        /// </summary>
        void ChangeWeightDetail(UIViewController controller)
        {
            // switch detail view
            ViewControllers =
                controller
                .Arr(ViewControllers[1]);
        }

        /// <summary>
        /// Only record-list controllers are accepted; any other show request is ignored.
        /// </summary>
        public override void ShowViewController(UIViewController vc, Foundation.NSObject sender)
        {
            if (vc is TipFuelRecordListViewController)
                ChangeWeightDetail(vc);
        }
    }

    /// <summary>
    /// Shows the home view as master next to an empty placeholder detail that doubles as the home
    /// target.
    /// </summary>
    public sealed class CKHomeController : UISplitViewController, ICKBadgeSidebarItem
    {
        public CKSideBarItem BarItem { get; set; }

        /// <summary>
        /// Kept so that a later home request can put this same placeholder back into column 1.
        /// </summary>
        public readonly UIViewController Detail;
        public UIViewController Controller { get { return this; } }
        public const string DetailTab = "homedetail";
        public const string RouteDetail = "route";
        public const string ChatDetail = "chat";

        public bool IsSelected { get; set; }

        public string BadgeText { get; set; }

        public string Name { get; set; }

        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

        public CKHomeController(Session session)
        {
            // The home view's back action is wired to ShowHomeDetail.
            var h = new DORBENOHomeViewController(session) { BackPress = ShowHomeDetail };

            var DetailController = new UIViewController();
            Detail = DetailController;

            ViewControllers = h.Arr(DetailController);
        }

        public Session Session
        {
            set
            {
                // The type check skips forwarding if column 0 no longer holds the home view.
                if (ViewControllers[0] is DORBENOHomeViewController)
                {
                    ((DORBENOHomeViewController)ViewControllers[0]).Session = value;
                }
            }
        }

        /// <summary>
        /// Saves the home view's full type name followed by "|" through NavigationManager; nothing
        /// in this class changes.
        /// </summary>
        static void ShowHomeDetail()
        {
            NavigationManager.Save(typeof(DORBENOHomeViewController).FullName + "|");            
        }

        /// <summary>
        /// Follows the same rule as the truck-activity swap: it replaces the detail unless a route
        /// view is on top of a navigation detail, which is then flagged and popped to root.
        /// </summary>
        void ChangeDetail(UIViewController controller)
        {
            UINavigationController nav = null;

            if (ViewControllers[1] is UINavigationController)
                nav = (UINavigationController)ViewControllers[1];

            if (nav == null || !(nav.TopViewController is BiodryRouteViewController))
            {
                // switch detail view
                ViewControllers =
                    ViewControllers[0]
                    .Arr(controller);
            }
            else
            {
                // update route view, if hierarchy already contains one
                var top = (BiodryRouteViewController)nav.TopViewController;

                top.IsRoute = true;
                nav.PopToRootViewController(false);
            }     
        }

        /// <summary>
        /// A home request puts the empty placeholder back as the detail, unless a route view is
        /// currently on top.
        /// </summary>
        public override void ShowViewController(UIViewController vc, Foundation.NSObject sender)
        {
            // Requests for any other controller type are ignored.
            if (vc is DORBENOHomeViewController)
                ChangeDetail(Detail);
        }
    }
}
