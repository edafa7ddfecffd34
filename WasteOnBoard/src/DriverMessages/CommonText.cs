namespace WasteOnBoard.DriverMessages
{
	/// <summary>
	/// The texts of the buttons common to several screens.
	/// </summary>
	public class CommonText
	{
		public static CommonText Instance { get; } = new CommonText();

		public string DriverMessageReplyText
		{
			get { return TextConstants.GetText("DRIVER_MESSAGE_REPLY"); }
		}
	}
}
