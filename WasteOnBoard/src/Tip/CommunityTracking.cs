/*
 * Extension methods that log which controller sent an app event or showed a screen, one info line
 * under the Community source per call; the constant classes hold the category, action, label and
 * screen names to pass in.
 */
using Dalvaria.WasteOnBoard.Util;
using UIKit;

namespace WasteOnBoard.Tip
{
	/// <summary>
	/// Usage events and screens of the driver community statistics; each one is written to the log.
	/// </summary>
	public static class CommunityTracking
	{
		const string LogSource = "Community";

		public static void TrackEvent(this UIViewController controller, string category, string action, string label)
		{
			// The line opens with the controller's runtime type name, not its declared one, so
			// subclasses log under their own names.
			Logger.Info(LogSource, "{0}: event {1}/{2}/{3}", controller.GetType().Name, category, action, label);
		}

		public static void TrackScreen(this UIViewController controller, string screenName, UIView view)
		{
			Logger.Info(LogSource, "{0}: screen {1}", controller.GetType().Name, screenName);
		}
	}

	public static class CommunityCategory
	{
		public const string App = "App";
	}

	public static class CommunityEventAction
	{
		public const string AppStarted = "AppStarted";
	}

	public static class CommunityEventLabel
	{
		public const string AppStarted = "AppStarted";
	}

	public static class CommunityScreenName
	{
		public const string AddWeightReceipt = "AddWeightReceipt";
	}
}
