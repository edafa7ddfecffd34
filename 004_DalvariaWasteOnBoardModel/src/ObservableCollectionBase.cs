using System;
using System.Collections;
using Dalvaria.WasteOnBoard.Model.Fleet;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// XmlInclude names the derived collections, so XmlSerializer can handle them through this base
	/// type.
	/// </summary>
	[System.Serializable]
	[System.Diagnostics.DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TipRecordCollection))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(JobCollection))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TruckCollection))]
	public class ObservableCollectionBase : System.Collections.CollectionBase, IObservableCollection
	{
		public ObservableCollectionBase()
		{
		}

		/// <summary>
		/// The On*Complete and OnClear hooks run after CollectionBase changes its list.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
		}

		protected override void OnRemoveComplete(int index, object value)
		{
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
		}

		protected override void OnClear()
		{
		}

		public event EventHandler<CollectionUpdatedArgs> CollectionUpdated
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// Raises CollectionUpdated with the kind of change and the new and old items.
		/// </summary>
		protected virtual void OnCollectionUpdated(CollectionUpdateType type, object newItem, object oldItem)
		{
		}

		public event EventHandler<ItemPropertyUpdatedEventArgs> ItemPropertyUpdated
		{
			add
			{
			}
			remove
			{
			}
		}

		protected bool HasChangedSinceLastBeginReload
		{
			set
			{
			}
		}

		/// <summary>
		/// BeginReload and EndReload bracket a bulk reload of the collection.
		/// </summary>
		public void BeginReload()
		{
		}

		public void EndReload()
		{
		}

		public void RaiseItemPropertyUpdatedEvent(ItemPropertyUpdatedEventArgs args)
		{
		}

		/// <summary>
		/// Sorts the items with a typed comparer, wrapped for the non-generic list.
		/// </summary>
		public void Sort<T>(System.Collections.Generic.IComparer<T> comparer)
		{
		}

		/// <summary>
		/// Adapts a generic IComparer&lt;T&gt; to the non-generic IComparer the inner list uses.
		/// </summary>
		private class ComparerWrapper<T> : System.Collections.IComparer
		{
			private readonly System.Collections.Generic.IComparer<T> _comparer;

			public ComparerWrapper(System.Collections.Generic.IComparer<T> comparer)
			{
			}
		}

		/// <summary>
		/// NonSerialized, so event suppression is never restored from stored data.
		/// </summary>
		[System.NonSerialized]
		private bool m_suppressUpdateEvent;
		private bool m_hasChangedSinceLastBeginReload;
	}
}
