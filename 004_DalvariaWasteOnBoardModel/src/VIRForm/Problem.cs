using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	/// <summary>
	/// The images give the thumbs icon shown for each answer.
	/// </summary>
	public enum Problem
	{
    [SREnumDescription("Ok")]
    [EnumImage("Thumbs-Up.png")]
		Works = 0, //0-based index for question editor cell answer
		[EnumImage("Thumbs-Down.png")]
		[SREnumDescription("Problem")]
		Broken = 2,
	}
}
