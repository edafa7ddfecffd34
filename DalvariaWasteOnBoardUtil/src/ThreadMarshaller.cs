using System;
using Foundation;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// All three overloads dispatch through one lazily created NSObject.
	/// </summary>
	public static partial class ThreadMarshaller
	{
		private static NSObject s_helperObj = null;

		public static void InvokeOnMainThread(Action action)
		{
			// Off the main thread the action is queued and this returns before it runs. On the
			// main thread it runs inline before the method returns.
			if (!NSThread.IsMain) {
				if (s_helperObj == null) { // Init is called from within background thread
					s_helperObj = new NSObject();
				}

				s_helperObj.BeginInvokeOnMainThread(delegate {
					action();
				});
			} else {
				action();
			}
		}

		public static void InvokeOnMainThread(EventHandler action, object sender, EventArgs args)
		{
			if (!NSThread.IsMain) {
				if (s_helperObj == null) { // Init is called from within background thread
					s_helperObj = new NSObject();
				}

				s_helperObj.BeginInvokeOnMainThread(delegate {
					action(sender, args);
				});
			} else {
				action(sender, args);
			}
		}

		// 2 version of InvokeOnMainThread, one with generic EventHandler and one with polymorphing one with T
		// calling of action: action(this, (EventArgs) args) could not work, if args is NULL we have to call EventHandler. type which is ambigious
		public static void InvokeOnMainThread<T>(EventHandler<T> action, object sender, T args)
			where T : EventArgs
		{
			if (!NSThread.IsMain) {
				if (s_helperObj == null) { // Init is called from within background thread
					s_helperObj = new NSObject();
				}

				s_helperObj.BeginInvokeOnMainThread(delegate {
					if (typeof(T) == typeof(EventArgs))
						action(sender, (T) (EventArgs) args);
					else
						action(sender, args);
				});
			} else {
				if (typeof(T) == typeof(EventArgs))
					action(sender, (T) (EventArgs) args);
				else
					action(sender, args);
			}
		}


	}
}
