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
}
