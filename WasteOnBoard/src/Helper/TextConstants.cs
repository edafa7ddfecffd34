using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
	/// <summary>
	/// The app's texts by key, from the string resources (R).
	/// </summary>
	public static class TextConstants
	{
		/// <summary>
		/// Texts used as labels; each is its own key, so it shows as it is when no translation holds it.
		/// </summary>
		public static class Label
		{
			public const string Cancel = "Cancel";
			public const string Done = "Done";
			public const string GpsAlreadyMove = "The truck is moving. Continue anyway?";
			public const string New = "New";
			public const string No = "No";
			public const string No_ClientNumber = "No client number";
			public const string No_Name = "No name";
			public const string NotApplicable = "N/A";
			public const string Pending = "Pending";
			public const string Truck = "Truck";
			public const string Warning = "Warning";
			public const string Yes = "Yes";
		}

		/// <summary>
		/// Texts of the route detail; each is its own key, like the labels.
		/// </summary>
		public static class Route
		{
			public const string CurrentJobError = "Finish the current job first";
			public const string FinishRoute = "Finish route";
			public const string NotStarted = "not started";
			public const string SelfServiceComplete = "Self service route completed";
			public const string SelfServiceDoNotStop = "Self service route: do not stop";
			public const string Started = "started";
			public const string Updated = "Updated {0}";
		}

		/// <summary>
		/// Texts of the waste disposal list; each is its own key, like the labels.
		/// </summary>
		public static class WasteDisposal
		{
			public const string Confirm = "Confirm";
			public const string DoYouWannaEdit = "Do you want to edit the waste disposals?";
			public const string Title = "Waste disposal";
		}

		public static string GetText(string key)
		{
			return R.SouceGet(key);
		}

		public static string GetFormattedText(string key, object[] args)
		{
			return string.Format(GetText(key), args);
		}
	}
}
