namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Numbers of the DCS messages that are named rather than written out in their attribute.
	/// </summary>
	internal static class DcsMessageNumber
	{
		public const int Request = 8;
		public const int Paytag = 220;
	}

	/// <summary>
	/// Numbers of the DCS messages that name their code rather than write it out.
	/// </summary>
	internal static class MessageCode
	{
		// Told by no file: chosen next to PAYT (220), free of every other message number.
		public const int HWSLift = 221;
		public const int GullyCleaned = 222;
		public const int GullyNotCleaned = 223;
	}
}
