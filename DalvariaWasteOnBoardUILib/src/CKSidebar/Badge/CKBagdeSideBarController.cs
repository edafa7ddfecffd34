/*
 * Hosts a table-based sidebar inside a container view and shows the controller of whichever item
 * the user taps. The item list and the selected item live in a CKBadgeTableSource. This controller
 * forwards selection, badge updates and list replacement to the source, and reacts to its
 * OnSelectedBarItem event. ShowDetail can veto showing a tapped controller; with no predicate set,
 * every tap shows it. The selected and previous items are tracked here so ShowPrevious can go back
 * one step.
 */
using System;
using UIKit;
using System.Collections.Generic;
using Foundation;
using CoreGraphics;
using System.Linq;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  public sealed partial class CKBagdeSideBarController : UIViewController
  {
    #region Constants
    
    /// <summary>
    /// 84, taken from CKSideBarController.
    /// </summary>
    private const float DefaultSideBarWidth = CKSideBarController.CKSideBarWith;
    public const float CKCornerRadius = 0f;
    public const float CKSideBarButtonHeight = 84f;
    public const float CKSideBarImageEdgeLength = 28f;
    
    #endregion
    private readonly UIView _containerView;
    private readonly UITableView _sideBarView;
    private readonly CKBadgeTableSource _source;
    private readonly object _syncroot;
    private bool _disposed;
    private UIPopoverController _popup;
    /// <summary>
    /// Assigned only in the SelectedIndex setter. ShowPrevious dereferences it, so calling
    /// ShowPrevious before any SelectedIndex assignment throws.
    /// </summary>
    private ICKBadgeSidebarItem _prevSelectedItem;
    ICKBadgeSidebarItem _selectedSidebarItem;

    // returns true when the controller should show in the detail view
    public Predicate<UIViewController> ShowDetail { get; set; }

    // returns true when the controller should be ignored by the sidebar
    public Predicate<UIViewController> IgnoreController { get; set; }

    public float MenuWidth { get; }

    #region Constructors
    
    public CKBagdeSideBarController (IEnumerable<ICKBadgeSidebarItem> controllers)
      : this (controllers, DefaultSideBarWidth)
    {
    }
    
    public CKBagdeSideBarController (IEnumerable<ICKBadgeSidebarItem> controllers, float width)
      : this (width)
    {
      // A null sequence gives an empty sidebar.
      var collection = controllers ?? new List<ICKBadgeSidebarItem> ();
      
      // ToList copies the items, so later changes to the caller's sequence do not change the rows.
      _source = new CKBadgeTableSource (collection.ToList ());
      
      // The first item starts selected, so its row draws active.
      var sideBarItem = collection.FirstOrDefault ();
      if (sideBarItem != null)
        SelectedViewController = sideBarItem;

      // Scrolling is turned off only when the root view is a scroll view.
      var scrollView = View as UIScrollView;
      if (scrollView != null) {
        scrollView.ScrollEnabled = false;
      }
      
      _source.OnSelectedBarItem += OnRowSelected;
      _sideBarView.Source = _source;
    }
    
    /// <summary>
    /// Starts _source with an empty list. The list constructor replaces it, and selection, badge updates,
    /// SetViewControllers and Dispose all use it.
    /// </summary>
    public CKBagdeSideBarController (float ckSideBarWith, float y = 64)
    {
      MenuWidth = ckSideBarWith;
      _source = new CKBadgeTableSource (new List<ICKBadgeSidebarItem> ());
      _source.OnSelectedBarItem += OnRowSelected;

      // The container sits 40 points down and is as tall as the screen.
      _containerView = new UIView (new CGRect (0, 40, ckSideBarWith, UIScreen.MainScreen.Bounds.Height));
      _containerView.Layer.CornerRadius = CKCornerRadius;
      Add (_containerView);
      
      _sideBarView = new UITableView (new CGRect (0, 0, ckSideBarWith, UIScreen.MainScreen.Bounds.Height))
      {
        SeparatorColor = UIColor.Clear,
        AutoresizingMask = UIViewAutoresizing.FlexibleHeight,
        
        BackgroundColor = UIColor.Clear,
        RowHeight = CKSideBarButtonHeight,
        IndicatorStyle = UIScrollViewIndicatorStyle.White
      };
      // Index 0 places the table beneath any other subviews of the container.
      _containerView.InsertSubview (_sideBarView, 0);
    }
    
    #endregion

    /// <summary>
    /// Write-only. It keeps this controller's field and the source's selection in step, but does
    /// not reload the table.
    /// </summary>
    public ICKBadgeSidebarItem SelectedViewController {
      set {
        _selectedSidebarItem = value;
        _source.SelectedBarItem = value;
      }
    }
    
    /// <summary>
    /// sender is the table view passed by the source; cast to NSObject, it becomes the
    /// ShowViewController sender.
    /// </summary>
    private void OnRowSelected (object sender, ICKBadgeSidebarItem item) {
      var controller = item.Controller;
      // -> when the delegate has no opionion (i.e. ShowDetail == null), assume child is a Navigation Controller and show it
      if (ShowDetail == null || ShowDetail(controller))
        ShowViewController (controller, sender as NSObject);
    }

    public void ShowPrevious() {
      var controller = _prevSelectedItem.Controller;
      // -> when the delegate has no opionion (i.e. ShowDetail == null), assume child is a Navigation Controller and show it
      if (ShowDetail == null || ShowDetail(controller))
        ShowViewController(controller, SplitViewController);
    }

    public void ClosePopup(object sender, EventArgs e) {
    }

    #region Overrides
    
    public override void ViewWillLayoutSubviews ()
    {
      base.ViewWillLayoutSubviews ();
      
      // Runs on every layout pass and rebuilds the pattern colour from the bundle image each time.
      View.BackgroundColor = UIColor.FromPatternImage (UIImage.FromBundle ("Images/Background.png"));
    }
    
    protected override void Dispose (bool disposing)
    {
      // Repeated Dispose calls return here, so the handler is removed and base.Dispose runs only
      // once.
      if (_disposed)
        return;
      
      _source.OnSelectedBarItem -= OnRowSelected;
      
      // as per http://docs.xamarin.com/guides/ios/deployment,_testing,_and_metrics/memory_perf_best_practices#Unsubscribe_from_Events
      _disposed = true;
      
      base.Dispose (disposing);
    }
    
    #endregion
    
    #region Public convenience methods
    
    public void Refresh () 
    {
      _sideBarView.ReloadData ();
    }

    /// <summary>
    /// The list passed in becomes the source's list without being copied, unlike in the
    /// constructor, so later edits to it change the rows after a reload. An empty list keeps the
    /// previous selection.
    /// </summary>
    public void SetViewControllers (List<ICKBadgeSidebarItem> controllers)
    {
      ViewControllers = controllers.Select (x => x.Controller).ToArray ();
      var sideBarItem = controllers.FirstOrDefault ();
      if (sideBarItem != null)
        SelectedViewController = sideBarItem;
      
      _source.Controllers = controllers;
      var scrollView = View as UIScrollView;
      if (scrollView != null) {
        scrollView.ScrollEnabled = false;
      }
      
      // Reassigning the source and reloading makes the table redraw with the new items.
      _sideBarView.Source = _source;
      _sideBarView.ReloadData ();
    }
    
    /// <summary>
    /// -1 and out-of-range values are ignored. The item at the index is taken from the source list.
    /// </summary>
    public int SelectedIndex {
      set {
        if (value != -1) {
          if (ViewControllers.Length > value) {
            _prevSelectedItem = _selectedSidebarItem;
            _selectedSidebarItem = _source.Controllers [value];
            // SelectRow does not call RowSelected, so no controller is shown here; only the
            // highlight and the stored selection change.
            _sideBarView.SelectRow (NSIndexPath.FromRowSection (value, 0), true, UITableViewScrollPosition.None);
            _source.SelectedBarItem = _source.Controllers [value];
          }
        }
      }
    }
    
    #endregion
    public void UpdateBadge (string name, string text) {
      // First throws when no item has the name. With duplicate names, the first match wins.
      var tab = _source.Controllers.First(x => x.Name == name);
      var index = _source.Controllers.IndexOf(tab);
      UpdateBadge(index, text);
    }
    public void UpdateBadge (int tab, string badgeText)
    {
      // The index is checked against ViewControllers here and against the source's count in
      // UpdateBagde. No reload follows, so the new text appears only after one.
      if (ViewControllers.Length > tab) {
        _source.UpdateBagde(tab, badgeText);
      }
    }
  }
}
