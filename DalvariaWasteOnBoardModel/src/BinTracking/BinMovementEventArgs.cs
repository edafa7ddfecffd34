/*
 * Event data pairing a bin with one of its movements, both fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	public class BinMovementEventArgs : EventArgs
	{
		public BinMovementEventArgs(BinItem bin, BinMovement movement)
		{
			Bin = bin;
			Movement = movement;
		}

		public BinItem Bin { get; private set; }

		public BinMovement Movement { get; private set; }
	}
}
