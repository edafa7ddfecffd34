/*
 * Event data that carries one scanned barcode string to event handlers.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.BarcodeScanner
{
	public class ScanEventArgs : EventArgs
	{
		public ScanEventArgs (string barcode)
		{
			BarCode = barcode;
		}
		
		public string BarCode { private set; get; }
	}
}
