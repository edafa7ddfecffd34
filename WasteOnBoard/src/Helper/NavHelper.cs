/*
 * Walks down from the key window's root controller to the one on screen. At each step it follows a
 * presented controller first, then a navigation stack's visible controller, then the second
 * controller of a split view, then a tab bar's selected tab. It returns the first controller where
 * none of these apply, or null when there is no key window.
 */
using UIKit;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// Finds the controller on screen, from which a job's cells present and push their screens.
    /// </summary>
    public static class NavHelper
    {
        public static UIViewController PresentingJobVC
        {
            get
            {
                var vc = UIApplication.SharedApplication.KeyWindow?.RootViewController;
                while (true)
                {
                    if (vc?.PresentedViewController != null)
                        vc = vc.PresentedViewController;
                    else if (vc is UINavigationController nav && nav.VisibleViewController != null && nav.VisibleViewController != vc)
                        vc = nav.VisibleViewController;
                    else if (vc is UISplitViewController split && split.ViewControllers.Length > 1)
                        vc = split.ViewControllers[1];
                    else if (vc is UITabBarController tab && tab.SelectedViewController != null)
                        vc = tab.SelectedViewController;
                    else
                        return vc;
                }
            }
        }
    }
}
