using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Flags enum, so values can be combined with bitwise OR; None is 0 and All is 15.
	/// </summary>
	[Flags]
	public enum JobCopyOptions
	{
		None = 0,
		CheckList = 1,
		Payment = 2,
		Signature = 8,
		Pictures = 4,
		All = 15,
	}
}
