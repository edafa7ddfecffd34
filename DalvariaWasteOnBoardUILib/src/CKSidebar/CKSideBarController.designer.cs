using System;
using CoreGraphics;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  public sealed partial class CKSideBarController : UIViewController
  {
    private const string BackgroundImage = "rough_diagonal.png";
    public const float CKSideBarWith = 84f;
    public const float CKCornerRadius = 0f;
    public const float CKSideBarButtonHeight = 84f;
    public const float CKSideBarImageEdgeLength = 28f;

    private readonly UIView _containerView;
    private readonly UIView _borderView;
    private readonly UITableView _sideBarView;
    private readonly CKTableSource _source;
    private ICKSidebarItem _selectedSidebarItem;

    public CKSideBarController (IEnumerable<ICKSidebarItem> controllers)
      : this()
    {
      var collection = controllers ?? new List<ICKSidebarItem> ();
      
      _source = new CKTableSource (collection.ToList());
      
      var sideBarItem = collection.FirstOrDefault ();
      if (sideBarItem != null)
        SelectedViewController = sideBarItem;

      var scrollView = View as UIScrollView;
      if (scrollView != null) {
        scrollView.ScrollEnabled = false;
      }
      
      _source.OnSelectedBarItem += OnRowSelected;
      _sideBarView.Source = _source;
    }
    
    #region Constructors
    
    public CKSideBarController ()
    {
      _containerView = new UIView (new CGRect (0, 0, CKSideBarWith, UIScreen.MainScreen.Bounds.Height));
      _containerView.Layer.CornerRadius = CKCornerRadius;
      _containerView.ClipsToBounds = true;
      Add (_containerView);
      
      _borderView = new UIView (new CGRect (CKSideBarWith - 0.5f, 0, 0.5f, UIScreen.MainScreen.Bounds.Height))
      {
        BackgroundColor = UIColor.FromPatternImage (UIImage.FromFile ("border_vertical.png")),
        AutoresizingMask = UIViewAutoresizing.FlexibleHeight
      };
      Add (_borderView);
      
      _sideBarView = new UITableView (new CGRect (0, 0, CKSideBarWith, UIScreen.MainScreen.Bounds.Height))
      {
        SeparatorColor = UIColor.Clear,
        BackgroundView = new UIImageView (UIImage.FromFile (BackgroundImage))
        {
          Frame = new CGRect (0, 0, CKSideBarWith, UIScreen.MainScreen.Bounds.Height),
          ContentMode = UIViewContentMode.ScaleToFill,
          AutoresizingMask = UIViewAutoresizing.FlexibleHeight | UIViewAutoresizing.FlexibleWidth
        },
        RowHeight = CKSideBarButtonHeight,
        AutoresizingMask = UIViewAutoresizing.FlexibleHeight
      };
      _containerView.InsertSubview (_sideBarView, 0);
      
      _source = new CKTableSource (new List<ICKSidebarItem> ());
      _source.OnSelectedBarItem += OnRowSelected;
    }
    
    #endregion
    
    private ICKSidebarItem SelectedViewController {
      set {
        _selectedSidebarItem = value;
        _source.SelectedBarItem = value;
      }
    }

    private void OnRowSelected (object sender, ICKSidebarItem controller) {
      ShowViewController (controller.Controller, this);
    }

    #region Overrides
    
    public override void ViewWillLayoutSubviews ()
    {
      base.ViewWillLayoutSubviews ();
      
      View.BackgroundColor = UIColor.FromPatternImage (UIImage.FromBundle ("Images/Background.png"));
    }
    
    #endregion
    #region Public convenience methods
    
    public void Refresh () 
    {
      _sideBarView.ReloadData ();
    }

    public void SetViewControllers (List<ICKSidebarItem> controllers)
    {
      ViewControllers = controllers.Select(x => x.Controller).ToArray();
      var sideBarItem = controllers.FirstOrDefault ();
      if (sideBarItem != null)
        SelectedViewController = sideBarItem;
      
      _source.Controllers = controllers;
      var scrollView = View as UIScrollView;
      if (scrollView != null) {
        scrollView.ScrollEnabled = false;
      }
      
      _sideBarView.Source = _source;
      _sideBarView.ReloadData ();
    }
    
    public int SelectedIndex {
      get { return Array.IndexOf(ViewControllers, _source.SelectedBarItem.Controller); }
    }

    public void SetSelectedIndex (int index)
    {
      if (index >= 0 && ViewControllers.Length > index) {
        _selectedSidebarItem = (ICKSidebarItem)ViewControllers [index];
        _sideBarView.SelectRow (NSIndexPath.FromRowSection (index, 0), true, UITableViewScrollPosition.None);
        _source.SelectedBarItem = (ICKSidebarItem)ViewControllers [index];
      }
    }
    
    #endregion
  }
}
