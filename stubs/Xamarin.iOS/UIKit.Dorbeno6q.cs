// Stand-in for UIKit members the DORBENO break screen uses (002): popping back to a given
// controller and a bar button's width. Nothing is drawn.
using System;
using System.Linq;

namespace UIKit
{
	public partial class UINavigationController
	{
		/// <summary>Pops every controller above the given one; returns those popped.</summary>
		public UIViewController[] PopToViewController(UIViewController viewController, bool animated)
		{
			var index = Array.IndexOf(ChildViewControllers, viewController);
			var popped = index < 0 ? new UIViewController[0] : ChildViewControllers.Skip(index + 1).ToArray();
			foreach (var c in popped) c.RemoveFromParentViewController();
			return popped;
		}
	}

	public partial class UIBarButtonItem
	{
		public nfloat Width { get; set; }
	}
}
