/*
 * Event data carrying the message for a failed licence verification, set at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Features
{
	public class LicenseVerificationFailedEventArgs : EventArgs
	{
		public LicenseVerificationFailedEventArgs(string message)
		{
			this.Message = message;
		}

		public string Message { get; private set; }
	}
}
