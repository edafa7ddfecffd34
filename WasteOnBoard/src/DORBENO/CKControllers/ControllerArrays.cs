using UIKit;

namespace WasteOnBoard.DORBENO.CKControllers
{
	internal static class ControllerArrays
	{
		/// <summary>
		/// The controller followed by the others, as one array (e.g. a split view's master and detail).
		/// </summary>
		public static UIViewController[] Arr(this UIViewController first, params UIViewController[] others)
		{
			var all = new UIViewController[others.Length + 1];
			all[0] = first;
			others.CopyTo(all, 1);
			return all;
		}
	}
}
