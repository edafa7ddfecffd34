/*
 * Keeps bins in order in an observable base list, with typed members that hand each call through
 * to that base.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	///<summary>
	///Holding all BinItems
	///</summary>
	[Serializable, System.Diagnostics.DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class BinItemCollection : ObservableCollectionBase<BinItem>
	{
		public BinItemCollection()
		{
		}

		public void Add(BinItem item)
		{
			// A null bin is dropped quietly. The range adders skip only a null sequence, so null
			// entries inside a sequence are still added.
			if (item == null)
				return;

			base.Add(item);
		}

		public void AddRange(IEnumerable<BinItem> items)
		{
			if (items == null)
				return;

			foreach (var item in items)
			{
				base.Add(item);
			}
		}

		public void AddRange(BinItemCollection items)
		{
			if (items == null)
				return;

			foreach (var item in items)
			{
				base.Add(item);
			}
		}

		public BinItem[] ItemsArray
		{
			get
			{
				// Builds a new array on each read, sized to Count at the time of the call.
				// Changing the array leaves the collection as it is.
				var items = new BinItem[Count];
				for (int i = 0; i < Count; i++)
					items[i] = base[i];
				return items;
			}
		}

		public new BinItem this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public new void Remove(BinItem item)
		{
			base.Remove(item);
		}


		public new void Insert(int index, BinItem item)
		{
			base.Insert(index, item);
		}
	}
}
