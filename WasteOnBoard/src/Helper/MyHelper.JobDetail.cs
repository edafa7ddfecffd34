using System;
using Dalvaria.WasteOnBoard.Model;
using UIKit;

namespace WasteOnBoard.Util
{
	public static partial class MyHelper
	{
		/// <summary>
		/// The newest log entry of the current session's selected job; null without a session,
		/// a selected job or any log.
		/// </summary>
		public static JobLog LastLog
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance == null ? null : AppDelegateCommon.SharedInstance.Session;
				var job = session == null ? null : session.SelectedJob;
				if (job == null || job.Logs.Count == 0)
					return null;
				// The job's log list keeps the newest entry first.
				return job.Logs[0];
			}
		}

		public static T Max<T>(T a, T b) where T : IComparable<T>
		{
			return a.CompareTo(b) >= 0 ? a : b;
		}

		/// <summary>
		/// Completion for presenting an alert: a tap beside the alert, on the view behind it,
		/// dismisses it.
		/// </summary>
		public static void DismissOnTouch()
		{
			var window = UIApplication.SharedApplication.KeyWindow;
			var alert = window == null ? null : window.RootViewController;
			while (alert != null && alert.PresentedViewController != null)
				alert = alert.PresentedViewController;
			if (alert == null || alert.View.Superview == null)
				return;
			alert.View.Superview.AddGestureRecognizer(new UITapGestureRecognizer(r => alert.DismissViewController(true, null)));
		}
	}
}
