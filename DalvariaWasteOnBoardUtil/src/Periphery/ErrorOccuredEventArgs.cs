/*
 * Event data pairing an error message with the exception that accompanied it.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	public class ErrorOccuredEventArgs : EventArgs
	{
		public ErrorOccuredEventArgs (string message, Exception ex)
		{
			Message = message;
			Exception = ex;
		}

		public string Message { get; }

		public Exception Exception { get; }
	}
}
