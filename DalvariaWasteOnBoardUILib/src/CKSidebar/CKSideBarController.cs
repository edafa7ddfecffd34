using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  public sealed partial class CKSideBarController
  {
    private UIViewController[] _viewControllers = new UIViewController[0];

    /// <summary>
    /// The sidebar's controllers in row order, kept as child controllers.
    /// </summary>
    public UIViewController[] ViewControllers {
      get { return _viewControllers; }
      set { _viewControllers = this.ReplaceChildViewControllers (_viewControllers, value); }
    }
  }

  internal static class SideBarChildControllers
  {
    /// <summary>
    /// Takes the old controllers off the sidebar and keeps the new ones (none for null) as its
    /// child controllers, in row order.
    /// </summary>
    public static UIViewController[] ReplaceChildViewControllers (this UIViewController sideBar, UIViewController[] old, UIViewController[] value)
    {
      foreach (var controller in old)
        controller.RemoveFromParentViewController ();
      value = value ?? new UIViewController[0];
      foreach (var controller in value)
        sideBar.AddChildViewController (controller);
      return value;
    }
  }
}
