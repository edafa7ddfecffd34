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
      set {
        foreach (var controller in _viewControllers)
          controller.RemoveFromParentViewController ();
        _viewControllers = value ?? new UIViewController[0];
        foreach (var controller in _viewControllers)
          AddChildViewController (controller);
      }
    }
  }
}
