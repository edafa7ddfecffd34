using System;
using System.Collections;
using System.Collections.Generic;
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
			BindItem(value);
			OnCollectionUpdated(CollectionUpdateType.Inserted, value, null);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnCollectionUpdated(CollectionUpdateType.Removed, null, value);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			BindItem(newValue);
			OnCollectionUpdated(CollectionUpdateType.Updated, newValue, oldValue);
		}

		protected override void OnClear()
		{
			OnCollectionUpdated(CollectionUpdateType.Clearing, null, null);
		}

		/// <summary>
		/// An item that reports its own changes is tied to the collection that holds it.
		/// </summary>
		void BindItem(object item)
		{
			var notifier = item as IPropertyNotifier;
			if (notifier != null)
				notifier.SetCollection(m_parent ?? this);
		}

		[System.NonSerialized]
		private EventHandler<CollectionUpdatedArgs> m_collectionUpdated;

		public event EventHandler<CollectionUpdatedArgs> CollectionUpdated
		{
			add
			{
				m_collectionUpdated += value;
			}
			remove
			{
				m_collectionUpdated -= value;
			}
		}

		/// <summary>
		/// Raises CollectionUpdated with the kind of change and the new and old items.
		/// </summary>
		protected virtual void OnCollectionUpdated(CollectionUpdateType type, object newItem, object oldItem)
		{
			if (m_suppressUpdateEvent)
			{
				HasChangedSinceLastBeginReload = true;
				return;
			}

			var handler = m_collectionUpdated;
			if (handler != null)
				handler(this, new CollectionUpdatedArgs(type, newItem, oldItem));
		}

		/// <summary>
		/// Items put straight into Items raise nothing; this tells the observers once that the
		/// whole collection was reloaded.
		/// </summary>
		protected void OnCollectionChanged()
		{
			foreach (var item in InnerList)
				BindItem(item);
			OnCollectionUpdated(CollectionUpdateType.Reloaded, null, null);
		}

		[System.NonSerialized]
		private EventHandler<ItemPropertyUpdatedEventArgs> m_itemPropertyUpdated;

		public event EventHandler<ItemPropertyUpdatedEventArgs> ItemPropertyUpdated
		{
			add
			{
				m_itemPropertyUpdated += value;
			}
			remove
			{
				m_itemPropertyUpdated -= value;
			}
		}

		protected bool HasChangedSinceLastBeginReload
		{
			set
			{
				m_hasChangedSinceLastBeginReload = value;
			}
		}

		/// <summary>
		/// BeginReload and EndReload bracket a bulk reload of the collection.
		/// </summary>
		public void BeginReload()
		{
			m_suppressUpdateEvent = true;
			m_hasChangedSinceLastBeginReload = false;
		}

		public void EndReload()
		{
			m_suppressUpdateEvent = false;
			if (m_hasChangedSinceLastBeginReload)
			{
				m_hasChangedSinceLastBeginReload = false;
				OnCollectionUpdated(CollectionUpdateType.Reloaded, null, null);
			}
		}

		public void RaiseItemPropertyUpdatedEvent(ItemPropertyUpdatedEventArgs args)
		{
			var handler = m_itemPropertyUpdated;
			if (handler != null)
				handler(this, args);
		}

		/// <summary>
		/// A collection held by an item (a job's logs, activities) passes the changes of its own
		/// items on to the collection that holds that item.
		/// </summary>
		[System.NonSerialized]
		private IObservableCollection m_parent;

		public void SetCollection(IObservableCollection collection)
		{
			m_parent = collection;
			foreach (var item in InnerList)
				BindItem(item);
		}

		/// <summary>
		/// Sorts the items with a typed comparer, wrapped for the non-generic list.
		/// </summary>
		public void Sort<T>(System.Collections.Generic.IComparer<T> comparer)
		{
			InnerList.Sort(new ComparerWrapper<T>(comparer));
			OnCollectionUpdated(CollectionUpdateType.Reloaded, null, null);
		}

		#region List access for the typed collections

		/// <summary>
		/// The list itself: changes made through it raise no event, so a batch ends with
		/// OnCollectionChanged.
		/// </summary>
		protected IList Items
		{
			get { return InnerList; }
		}

		/// <summary>
		/// The list that raises an event for each change.
		/// </summary>
		protected IList IList
		{
			get { return List; }
		}

		public object SyncRoot
		{
			get { return InnerList.SyncRoot; }
		}

		protected void SetItem(int index, object value)
		{
			List[index] = value;
		}

		protected void Add(object item)
		{
			List.Add(item);
		}

		protected void Insert(int index, object item)
		{
			List.Insert(index, item);
		}

		protected void Remove(object item)
		{
			List.Remove(item);
		}

		public bool Contains(object item)
		{
			return InnerList.Contains(item);
		}

		public int IndexOf(object item)
		{
			return InnerList.IndexOf(item);
		}

		#endregion

		/// <summary>
		/// Adapts a generic IComparer&lt;T&gt; to the non-generic IComparer the inner list uses.
		/// </summary>
		private class ComparerWrapper<T> : System.Collections.IComparer
		{
			private readonly System.Collections.Generic.IComparer<T> _comparer;

			public ComparerWrapper(System.Collections.Generic.IComparer<T> comparer)
			{
				_comparer = comparer;
			}

			public int Compare(object x, object y)
			{
				return _comparer.Compare((T)x, (T)y);
			}
		}

		/// <summary>
		/// NonSerialized, so event suppression is never restored from stored data.
		/// </summary>
		[System.NonSerialized]
		private bool m_suppressUpdateEvent;
		private bool m_hasChangedSinceLastBeginReload;
	}

	/// <summary>
	/// The typed face of the collection: what its items are, so they can be read, enumerated and
	/// searched without casts.
	/// </summary>
	[System.Serializable]
	public class ObservableCollectionBase<T> : ObservableCollectionBase, IEnumerable<T>
	{
		public T this[int index]
		{
			get { return (T)InnerList[index]; }
			set { List[index] = value; }
		}

		public void Add(T item)
		{
			List.Add(item);
		}

		public void Insert(int index, T item)
		{
			List.Insert(index, item);
		}

		public void Remove(T item)
		{
			List.Remove(item);
		}

		public new IEnumerator<T> GetEnumerator()
		{
			foreach (T item in InnerList)
				yield return item;
		}

		public List<T> FindAll(Predicate<T> match)
		{
			return new List<T>(this).FindAll(match);
		}

		public void ForEach(Action<T> action)
		{
			new List<T>(this).ForEach(action);
		}

		public T[] ToArray()
		{
			return new List<T>(this).ToArray();
		}
	}
}
