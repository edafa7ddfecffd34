using CoreGraphics;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// Opens the session's job list in a popover beside a view of the map.
	/// </summary>
	public static class JobUtil
	{
		/// <summary>
		/// The job list showing now: one at a time.
		/// </summary>
		static UIPopoverController s_popover;

		/// <summary>
		/// The job list with the session's selected job, pointing at the selected pin.
		/// </summary>
		public static void ShowJobPopOver (Session session, UIView view, CGRect frame, CGRect bounds)
		{
			ShowJobList (session, view, frame, true);
		}

		public static void ShowJobList (Session session, UIView view, CGRect frame, bool animated)
		{
			if (s_popover != null)
				s_popover.Dismiss (false);
			var controller = new JobList.JobListViewController { Session = session };
			s_popover = new UIPopoverController (controller);
			s_popover.PresentFromRect (frame, view, UIPopoverArrowDirection.Any, animated);
		}
	}
}
