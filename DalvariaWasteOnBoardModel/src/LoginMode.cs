namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>How the driver logged in: from a schedule, a pin, a Bintuff or RFID tag, or at once (Asap).</summary>
	public enum LoginMode
	{
		Schedule,
		Pin,
		Bintuff,
		Rfid,
		Asap
	}
}
