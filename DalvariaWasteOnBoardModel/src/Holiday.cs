using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A holiday of the driver: no run from From (exclusive) to To (inclusive), with the
	/// back office's message.
	/// </summary>
	[Serializable]
	public class Holiday
	{
		public DateTime From;
		public DateTime To;
		public string Msg;
	}
}
