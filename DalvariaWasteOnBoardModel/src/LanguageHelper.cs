using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Names of the app's texts: a group (the screen or activity) and a key within it.
	/// </summary>
	public static class Language
	{
		public enum namedText
		{
			COMMON,
			ACT_DEFAULT,
			ACT_MAINTAIN,
			ACT_REPAIR,
			ACT_REFUEL_VEHICLE,
			ACT_REFUEL_TRUCK,
			ACT_REFUEL_COOLING_MACHINE
		}

		public enum textKey
		{
			OK,
			CANCEL,
			IN_PROGRESS,
			PHONE_CALL,
			TRAFFIC_JAM,
			IN_CONSULTATION_WITH_THE_PLANNER,
			WORK_SITE_NOT_ACCESSIBLE,
			WAIT_FOR_CUSTOMER,
			WAIT_FOR_NEXT_JOB,
			BUSY_AT_DISPOSAL_SITE,
			WASHING,
			WAITING,
			SERVICE,
			REPAIR,
			REFUEL
		}
	}

	public static class LanguageHelper
	{
		/// <summary>
		/// The localised text stored under "GROUP.KEY" in the app's string resources.
		/// </summary>
		public static string Text(Language.namedText group, Language.textKey key)
		{
			return R.SouceGet(group + "." + key);
		}
	}
}
