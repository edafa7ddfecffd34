using System.Linq;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
	/// <summary>
	/// The app's texts by id: an id is the key of the string in the bundle's Localizable.strings.
	/// </summary>
	static class Resources
	{
		public static string GetString(string id)
		{
			return R.SouceGet(id);
		}

		public static string GetString(string id, params object[] args)
		{
			return string.Format(GetString(id), args);
		}

		/// <summary>A comma separated setting as its trimmed, non-empty items.</summary>
		public static System.Collections.Generic.List<string> StringToList(string value)
		{
			return (value ?? "").Split(',').Select(item => item.Trim()).Where(item => item.Length > 0).ToList();
		}

		public static class Ids
		{
			public static class Common
			{
				public const string Details = "Details";
				public const string Updating24 = "Updating...";
			}

			public static class HouseHoldHeaderView
			{
				public const string SlowerBarrelsSelected = "Evacuated: {0}";
				public const string SlowerBarrels = "Slower barrels";
				public const string StoredEnclosedBin = "Stored enclosed bin";
			}

			public static class VehicleUsageRecordLogOffController
			{
				public const string VehicleDetails = "Vehicle details";
			}
		}
	}
}
