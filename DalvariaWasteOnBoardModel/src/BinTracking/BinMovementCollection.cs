/*
 * Keeps a bin's movements newest first: Add and both AddRange overloads insert at index zero, so a
 * range A, B, C ends up as C, B, A ahead of older movements. AddRange writes to Items directly and
 * raises one change notification after the whole loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	[Serializable]
	[DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class BinMovementCollection : ObservableCollectionBase<BinMovement>
	{
		public BinMovementCollection()
		{ }


		public void Add(BinMovement item)
		{
			base.Insert(0, item);
		}

		public void AddRange(IEnumerable<BinMovement> items)
		{
			foreach (BinMovement i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public void AddRange(BinMovementCollection items)
		{
			foreach (BinMovement i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public BinMovement this[int index]
		{
			get { return base[index]; }
			set { base.SetItem(index, value); }
		}

		public void Remove(BinMovement item)
		{
			base.Remove(item);
		}

		public void Insert(int index, BinMovement item)
		{
			base.Insert(index, item);
		}
	}
}
