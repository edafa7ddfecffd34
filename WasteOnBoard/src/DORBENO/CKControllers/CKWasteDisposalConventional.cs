/*
 * A split view whose master is a sidebar (a collection-detail header above a collection list) and
 * whose detail is a single card named "DetailView". That card shows a plan or map view built by
 * ContentViewPlanMapFactory for the session. Each Changed event from the list rebuilds the card
 * for the event's job and the list's selected plan. Assigning Session points the header and list
 * at the new session and adds another such handler. The controller is also its own sidebar item.
 * ShowViewController presents detail screens modally, first dismissing any screen already
 * presented.
 */
using System;
using Foundation;
using UIKit;
using WasteOnBoard.Map;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Helper;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using WasteOnBoard.JobDetail;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;

namespace WasteOnBoard.DORBENO.CKControllers
{
    public partial class CKWasteDisposalConventional : UISplitViewController, ICKBadgeSidebarItem
    {
        /// <summary>
        /// Master is always the CKSideBar and Detail a SingleCardViewController; both are cast back
        /// to those types wherever they are used.
        /// </summary>
        private UIViewController Master;
        private UIViewController Detail;

        private CKSideBarItem _barItem;
        public CKSideBarItem BarItem
        {
            get { return _barItem; }
            set { _barItem = value; }
        }

        private bool _isSelected;
        private string _badgeText;
        private string _name;

		public UIViewController Controller { get { return this; } }

		public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        public string BadgeText
        {
            get { return _badgeText; }
            set { _badgeText = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

	    /// <summary>
	    /// Write-only. It points the header and list at the session and sets the header's item to
	    /// load to the conventional type. It then replaces the detail card with the default plan or
	    /// map for that session.
	    /// </summary>
	    public Session Session
	    {
	        set
	        {
                //head
	            var head = ((CKSideBar)Master).Header;
                head.ItemToLoad = CKWasteDisposalType.Conventional.GetHashCode();
                head.Session = value;

	            var clist = ((CKSideBar)Master).Content;
	            clist.Session = value;

                //content
	            var factory = new ContentViewPlanMapFactory(value, null, DefaultPlan, _defaultMap);
                ((SingleCardViewController)Detail).ReplaceCardWithCard("DetailView", factory.CreateContentView());

                //Get default content for collecttableview
	            clist.Changed += (sender, job) =>
	            {
	                // Events from a sender that is not a CollectionList are ignored. Otherwise the
	                // list's SelectedPlan and the event's job choose the new content.
	                if (!(sender is CollectionList)) return;
	                var collectionlist = sender as CollectionList;

	                var newfactory = new ContentViewPlanMapFactory(value, job, collectionlist.SelectedPlan, _defaultMap);
                    ((SingleCardViewController)Detail).ReplaceCardWithCard("DetailView", newfactory.CreateContentView());
	            };
            }
        } 

        public CKWasteDisposalConventional(Session session)
        {
            session.Jobs.CollectionUpdated += ConventionalCollectionChanged;

            // When the visible-items setting contains "Plan" the default view is the plan;
            // otherwise, for example with only "Map" listed, it is the map.
            var visible = Resources.StringToList(Settings.GetString("visible items"));
            DefaultPlan = visible.Contains("Plan") ? "Plan" : "Map";
            // _name has not been set yet while the constructor runs, so this takes the name from
            // the conventional disposal type.
            _defaultMap = _name ?? CKWasteDisposalType.Conventional.FromString(true);

			var clist = new CKCollectionList(session);
			var header = new CKCollectionDetailViewController(session);
			Master = new CKSideBar(header, clist);

            var factory = new ContentViewPlanMapFactory(session, null, DefaultPlan, _defaultMap);
            // Every call must use the name "DetailView", so that each content view replaces the
            // previous one instead of stacking on top of it.
            Detail = new SingleCardViewController("DetailView");
            ((SingleCardViewController)Detail).ReplaceCardWithCard("DetailView", factory.CreateContentView());

            //Upate default content
            clist.Changed += (sender, job) =>
            {
                if (!(sender is CollectionList)) return;

                var collectionlist = sender as CollectionList;
                var newfactory = new ContentViewPlanMapFactory(session, job, collectionlist.SelectedPlan, _defaultMap);
                ((SingleCardViewController)Detail).ReplaceCardWithCard("DetailView", newfactory.CreateContentView());
            };
        }

        private NSObject _deleteCollectObserver;

        public override void ViewDidAppear (bool animated)
		{
            // One observer for the delete-collect notification, added at the first appearance, so
            // that log off dismisses what this controller presents.
            if (_deleteCollectObserver == null)
                _deleteCollectObserver = NSNotificationCenter.DefaultCenter.AddObserver(ControllerEvents.Events.DeleteCollect, ReleaseLogOffController);

            base.ViewDidAppear (animated);
		}

        /// <summary>
        /// Only two kinds of controller are shown: a navigation controller whose root is a
        /// SingleCardViewController, and a table view controller. Any other controller is ignored.
        /// Each shown screen is presented modally. If another screen is already presented, it is
        /// first dismissed without animation, and the new one is presented in the dismissal's
        /// completion.
        /// </summary>
        public override void ShowViewController(UIViewController vc, NSObject sender)
        {
            var navigationController = vc as UINavigationController;
            if (navigationController != null)
            {
                var viewController2 = navigationController.ViewControllers[0] as SingleCardViewController;
                if (viewController2 != null)
                {
                    if (PresentedViewController != null)
                    {
                        DismissViewController(false, () => {

                            ShowDetailTargetDidChange();
                            PresentViewController(vc, true, () =>
							{

                                // The card's Back press dismisses the modal screen. The handler
                                // leaves Cancel unset, so the card also asks its own navigation
                                // controller to pop.
                                viewController2.BackPressed += (sender2, e) =>
                                {
                                    DismissViewController(true, null);
                                };

                            });
                        });
                        // Returning here skips the Detail update below, so on this path Detail
                        // keeps its earlier value.
                        return;
                    }
                    ShowDetailTargetDidChange();
                    PresentViewController(vc, true, () =>
                    {
                        viewController2.BackPressed += (sender2, e) =>
                        {
                            DismissViewController(true, null);
                        };
                    });
                }

                // Detail follows the single card last shown; a navigation controller whose root is
                // not one leaves it.
                Detail = viewController2 ?? Detail;
            }
            else
            {
                var tableView = vc as UITableViewController;
                if (tableView != null)
                {
					if (PresentedViewController != null)
					{
						DismissViewController(false, () => {

							ShowDetailTargetDidChange();
                            PresentViewController(tableView.NavigationController, true, null);
                        });
                        return;
                    }
                    var navigationController2 = tableView.NavigationController;
                    if (navigationController2 != null)
                    {
                        // The top screen gets a Back button. It first sends prepareForTransition
                        // to this controller with no delay, then, on the main thread, reports the
                        // detail target change and dismisses the screen.
                        navigationController2.TopViewController.NavigationItem.LeftBarButtonItems = new[] {
							new UIBarButtonItem ("Back", UIBarButtonItemStyle.Bordered, delegate {

								PerformSelector(new ObjCRuntime.Selector("prepareForTransition"),null,0);

								InvokeOnMainThread( () => {

                                    ShowDetailTargetDidChange();
                                    DismissViewController(true,null);
								});
							})
						};
                        ShowDetailTargetDidChange();
                        PresentViewController(navigationController2, true, null);
                    }
                }
            }
        }
    }
}
