/*
 * Event data for a periphery device status transition, with the previous status, the new status
 * and an optional message.
 */
using System;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	public class StatusChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The two-argument form chains to the full constructor with a null Message.
		/// </summary>
		public StatusChangedEventArgs ( PeripheryDeviceStatus from, PeripheryDeviceStatus to) : this(from, to, null)
		{
		}
		
		public StatusChangedEventArgs ( PeripheryDeviceStatus from, PeripheryDeviceStatus to, string message)
		{
			From = from;
			To = to;
			Message = message;
		}

		public PeripheryDeviceStatus From { get; }

		public PeripheryDeviceStatus To { get; }

		public string Message { get; }
	}
}
