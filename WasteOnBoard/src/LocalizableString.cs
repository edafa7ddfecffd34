namespace WasteOnBoard
{
	/// <summary>
	/// The tab titles in the current language; each key is the English text, shown as it is when
	/// no translation holds it.
	/// </summary>
	public static class LocalizableString
	{
		public static string tabBarHome { get { return TextConstants.GetText ("Home"); } }
		public static string tabBarJobs { get { return TextConstants.GetText ("Jobs"); } }
		public static string tabBarMap { get { return TextConstants.GetText ("Map"); } }
		public static string tabBarTipFuel { get { return TextConstants.GetText ("Tip/Fuel"); } }
		public static string tabBarBins { get { return TextConstants.GetText ("Bins"); } }
		public static string tabBarMapSettings { get { return TextConstants.GetText ("Map settings"); } }
		public static string tabBarActivity { get { return TextConstants.GetText ("Activities"); } }
		public static string tabBarWasteDisposal { get { return TextConstants.GetText ("Waste disposal"); } }
		public static string tabBarFeedback { get { return TextConstants.GetText ("Feedback"); } }
	}
}
