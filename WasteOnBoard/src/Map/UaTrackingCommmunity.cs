using UIKit;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// Records which screen the user opened, with the view it was opened from, in the log.
	/// </summary>
	public static class UaTrackingCommmunity
	{
		public static void TrackScreen(string screenName, UIView view)
		{
			Logger.Info("Screen", string.Format("{0} ({1})", screenName, view == null ? "-" : view.GetType().Name));
		}
	}
}
