/*
 * Static helpers for starting a run. On an error, the IsStartRun setting is cleared and the login
 * screen is presented over the detail screen. A fleet response is forwarded to a stored callback.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.Helper;
using WasteOnBoard.DORBENO.Login;


namespace WasteOnBoard.Helper
{
    public static class StartRunHelper
    {
        static Action _didReceiveFleetResponse;
        static void OnStartRunError()
        {
            Settings.Instance.IsStartRun = false;
            // Expects this layout: the key window's root is a navigation controller, its visible
            // controller is a split view, and the split view's second child is a navigation
            // controller. Any other layout makes a cast yield null, and the next member access
            // throws.
            var rootNavController = UIApplication.SharedApplication.KeyWindow.RootViewController as UINavigationController;
            // Skips presenting when login is already showing, either at the root or in the detail
            // pane.
            if (rootNavController.VisibleViewController is LoginViewController)
                return;

            var splitVC = rootNavController.VisibleViewController as UISplitViewController;
            var detailNavController = splitVC.ViewControllers[1] as UINavigationController;
            var detailVC = detailNavController.TopViewController;

            var mainStoryBoard = UIStoryboard.FromName("Main", null);
            var loginVC = mainStoryBoard.InstantiateViewController("LoginViewController");

            if (detailVC is LoginViewController)
                return;
            detailVC.PresentViewController(loginVC, true, null);
            // The user message is broadcast after login is presented, so listeners can show the
            // rejection text.
            KocAgentMessager.Instance.Send(new UserMessage { Subject = "", Message = "Login was not accepted by the server! Contact your supervisor!" });
        }

        private static void DidReceiveFleetResponse()
        {
            // Does nothing while no callback is stored.
            if (_didReceiveFleetResponse != null)
                _didReceiveFleetResponse();
        }
    }
}
