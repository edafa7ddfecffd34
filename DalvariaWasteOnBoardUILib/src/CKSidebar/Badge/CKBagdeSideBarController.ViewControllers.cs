using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  public sealed partial class CKBagdeSideBarController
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
}
