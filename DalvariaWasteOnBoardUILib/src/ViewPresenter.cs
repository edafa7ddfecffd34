/*
 * Tracks one modally presented controller and one popover, so showing a new one first dismisses
 * the previous one without animation. Presentation runs through InvokeOnMainThread and starts from
 * the key window's root controller, climbing to the topmost presented one. PresentModalOrPopover
 * uses a popover on iPad and a modal elsewhere, and DismissModalOrPopover closes whichever is
 * current.
 */
using System;
using CoreGraphics;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
	public class ViewPresenter
	{
		private UIViewController _currentPresenterController;
		private UIPopoverController _currentPopover;

		public UIViewController CurrentPresenterController
		{
			get { return _currentPresenterController; }
		}

		/// <summary>
		/// A different current controller is dismissed first. The new one is then presented from
		/// the topmost controller unless that controller is this one. Handle comparisons compare
		/// the native objects.
		/// </summary>
		public void PresentModalController(UIViewController viewController, bool animated)
		{
            UIApplication.SharedApplication.InvokeOnMainThread(() =>
            {
                if (_currentPresenterController != null && _currentPresenterController.Handle != viewController.Handle)
                {
                    _currentPresenterController.DismissModalViewController(false);
                }
                _currentPresenterController = viewController;
                var root = UIApplication.SharedApplication.KeyWindow.RootViewController;
                // Follows the chain of presented controllers to the one currently on screen.
                while (root.PresentedViewController != null)
                {
                    root = root.PresentedViewController;
                }
                if (root != null && _currentPresenterController != null && root.Handle != viewController.Handle)
                {
                    root.PresentViewController(viewController, animated, null);
                }
            });
		}

		public void PresentModalController(UIViewController viewController)
		{
            PresentModalController(viewController, true);
		}

		/// <summary>
		/// The default popover size is 320 x 480.
		/// </summary>
		public void PresentModalOrPopover(UIViewController viewController, UIView button, UIPopoverArrowDirection arrowDir)
		{
			PresentModalOrPopover(viewController, button, arrowDir, new CGSize(320, 480));
		}

		/// <summary>
		/// Any popover is dismissed first. On iPad the popover points at the button's frame in its
		/// superview, and _currentPresenterController is left unchanged. On other devices the
		/// controller is presented modally, always with animation.
		/// </summary>
		public void PresentModalOrPopover(UIViewController viewController, UIView button, UIPopoverArrowDirection arrowDir, CGSize popoverSize)
		{
			UIApplication.SharedApplication.InvokeOnMainThread(() =>
			{
				if (_currentPopover != null)
				{
					_currentPopover.Dismiss(false);
				}

				if (_currentPresenterController != null && _currentPresenterController.Handle != viewController.Handle)
				{
					_currentPresenterController.DismissModalViewController(false);
				}

				if (UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad)
				{
					_currentPopover = new UIPopoverController(viewController)
					{
						PopoverContentSize = popoverSize
					};

					Console.WriteLine("### popover : " + button.Frame + " - " + button.Superview);
					_currentPopover.PresentFromRect(button.Frame, button.Superview, arrowDir, true);
				}
				else
				{
					_currentPresenterController = viewController;
					var root = UIApplication.SharedApplication.KeyWindow.RootViewController;
					while (root.PresentedViewController != null)
					{
						root = root.PresentedViewController;
					}
					if (root.Handle != viewController.Handle)
						root.PresentViewController(viewController, true, () => { });
				}
			});
		}

		public void DismissModalOrPopover()
		{
			// The modal reference is cleared only when the animated dismissal completes, while the
			// popover reference is cleared at once.
			if (_currentPresenterController != null)
			{
				_currentPresenterController.DismissViewController(true, () =>{
					_currentPresenterController = null;
				} );			
			
			}

			if (_currentPopover != null)
			{
				_currentPopover.Dismiss(true);
				_currentPopover = null;
			}
		}
	}
}
