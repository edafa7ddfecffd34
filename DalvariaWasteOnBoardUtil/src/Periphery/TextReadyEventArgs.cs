/*
 * Event data carrying one piece of text received from a device.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	public class TextReadyEventArgs : EventArgs
	{
		public TextReadyEventArgs (string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}
