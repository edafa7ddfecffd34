/*
 * Keeps job logs newest first, so index 0 and a first match in a search are the most recent entry.
 * Add and both AddRange overloads insert at the front, so a range A, B, C ends up as C, B, A, with
 * one notification per range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	[DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	public class JobLogCollection : ObservableCollectionBase<JobLog>
	{
		public JobLogCollection()
		{ }


		public void Add(JobLog item)
		{
			base.Insert(0, item);
		}

		public void AddRange(IEnumerable<JobLog> items)
		{
			foreach (JobLog i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public void AddRange(JobLogCollection items)
		{
			foreach (JobLog i in items)
				Items.Insert(0, i);

			OnCollectionChanged();
		}

		public JobLog this[int index]
		{
			get { return base[index]; }
			set { base.SetItem(index, value); }
		}

		public void Remove(JobLog item)
		{
			base.Remove(item);
		}

		public void Insert(int index, JobLog item)
		{
			base.Insert(index, item);
		}
	}
}
