/*
 * Event data that carries a scanner error message string to event handlers.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
	public class ScannerErrorEventArgs : EventArgs
	{
		public ScannerErrorEventArgs (string error)
		{
			Error = error;
		}
		
		public string Error { private set; get; }
	}
}
