/*
 * Keeps tip records in an observable collection, and passes each add, insert, indexed set and
 * removal on to the base collection, so a record reaches it only through these members.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace Dalvaria.WasteOnBoard.Model
{
	///<summary>
	/// Holding all TipRecords for output of a docket
	///</summary>
	[Serializable, System.Diagnostics.DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class TipRecordCollection : ObservableCollectionBase<TipRecord>
	{
		public TipRecordCollection()
		{
		}

		public void Add(TipRecord item)
		{
			// A null record is dropped without an error.
			if (item == null)
				return;
			
			// Every way of adding a record clears the odometer to 0.
			item.Odometer = 0;
			base.Add(item);
		}

		public void AddRange(IEnumerable<TipRecord> items)
		{
			// A null sequence adds nothing.
			if (items == null)
				return;

			foreach (var item in items)
			{
				item.Odometer = 0;
				base.Add(item);
			}
		}

		public void AddRange(TipRecordCollection items)
		{
			if (items == null)
				return;

			foreach (var item in items)
			{
				item.Odometer = 0;
				base.Add(item);
			}
		}

		public new TipRecord this[int index]
		{
			get
			{
				return base[index];
			}
			// Replacing a record by index also clears the new record's odometer.
			set
			{
				value.Odometer = 0;
				base[index] = value;
			}
		}

		/// <summary>
		/// Removing a record leaves its odometer as it is.
		/// </summary>
		public new void Remove(TipRecord item)
		{
			base.Remove(item);
		}

		public new void Insert(int index, TipRecord item)
		{
			item.Odometer = 0;
			base.Insert(index, item);
		}
	}
}
