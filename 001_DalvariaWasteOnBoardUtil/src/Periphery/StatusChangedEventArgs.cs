using System;

namespace Dalvaria.WasteOnBoard.Util.Periphery
{
	/// <summary>
	/// Event data for a device moving from one status to another, optionally with a message.
	/// </summary>
	public class StatusChangedEventArgs : EventArgs
	{
		public StatusChangedEventArgs ( PeripheryDeviceStatus from, PeripheryDeviceStatus to)
		{
		}
		
		public StatusChangedEventArgs ( PeripheryDeviceStatus from, PeripheryDeviceStatus to, string message)
		{
		}
	}
}
