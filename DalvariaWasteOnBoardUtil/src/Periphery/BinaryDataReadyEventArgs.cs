/*
 * Event data holding a received byte array, plus a parsed-length value that handlers can write.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	public class BinaryDataReadyEventArgs : EventArgs
	{
		private int lengthParsed;

		public BinaryDataReadyEventArgs (byte[] data)
		{
			Data = data;
		}

		public byte[] Data { get; }
		
		/// <summary>
		/// Unlike Data, this can be set after construction, so a handler can write back a value. It
		/// defaults to 0.
		/// </summary>
		public int LengthParsed { get { return lengthParsed; } set { lengthParsed = value; } }
	}
}
