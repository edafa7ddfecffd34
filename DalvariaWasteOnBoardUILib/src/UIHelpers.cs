using System;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// Small UIKit helpers for main-thread calls and text alignment.
    /// </summary>
    public static class UIHelpers
    {
		/// <summary>
		/// invoked on main thread if the call is not on main thread
		/// </summary>
		/// <param name="action">Action.</param>
		public static void EnsureOnMainThread(Action action){
			// Runs the action now on the main thread. Otherwise it is queued and the call returns
			// before it runs.
			if (NSThread.IsMain) {
				action ();
			} else {
				UIApplication.SharedApplication.BeginInvokeOnMainThread (action);
			}
		}

		/// <summary>
		/// Left and Right map directly, and every other alignment, including Fill, becomes Center.
		/// </summary>
		static public UITextAlignment TextAligment(UIControlContentHorizontalAlignment cellAlignment)
		{
			if (cellAlignment  == UIControlContentHorizontalAlignment.Left)
				return UITextAlignment.Left;
			else if (cellAlignment  == UIControlContentHorizontalAlignment.Right)
				return UITextAlignment.Right;
			else
				return UITextAlignment.Center;
		}
	}
}
