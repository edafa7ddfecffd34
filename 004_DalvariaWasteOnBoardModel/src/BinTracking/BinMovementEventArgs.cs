using System;

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	/// <summary>
	/// Carries the bin and the movement that happened to it.
	/// </summary>
	public class BinMovementEventArgs : EventArgs
	{
		public BinMovementEventArgs(BinItem bin, BinMovement movement)
		{
		}
	}
}
