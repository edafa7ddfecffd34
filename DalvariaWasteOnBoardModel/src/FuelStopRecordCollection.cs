/*
 * Keeps fuel stop records newest first: Add and both AddRange overloads insert at index zero, so a
 * range A, B, C ends up as C, B, A.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	[DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class FuelStopRecordCollection : ObservableCollectionBase<FuelStopRecord>
	{
		public FuelStopRecordCollection()
		{ }


		public void Add(FuelStopRecord item)
		{
			base.Insert(0, item);
		}

		public void AddRange(IEnumerable<FuelStopRecord> items)
		{
			// Inserts directly into Items and raises a single change notification after the loop
			// instead of one per record.
			foreach (FuelStopRecord i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public void AddRange(FuelStopRecordCollection items)
		{
			foreach (FuelStopRecord i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public FuelStopRecord this[int index]
		{
			get { return base[index]; }
			set { base.SetItem(index, value); }
		}

		public void Remove(FuelStopRecord item)
		{
			base.Remove(item);
		}

		public void Insert(int index, FuelStopRecord item)
		{
			base.Insert(index, item);
		}
	}
}
