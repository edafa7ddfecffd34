/*
 * Event data with a writable Cancel flag, false until a listener sets it.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	public class CancellableEventArgs : EventArgs
	{
		public CancellableEventArgs()
		{
		}
		
		public bool Cancel
		{
			get; set;
		}
	}
}
