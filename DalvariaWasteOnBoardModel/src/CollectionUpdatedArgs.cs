using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Two forms: one with new and old items, and one with an item and its index.
	/// </summary>
	public class CollectionUpdatedArgs : EventArgs
	{
		public CollectionUpdatedArgs(CollectionUpdateType type, object newItem, object oldItem)
		{
			Type = type;
			NewItem = newItem;
			OldItem = oldItem;
			Index = -1;
		}

		public CollectionUpdatedArgs(CollectionUpdateType type, object newItem, int index)
		{
			Type = type;
			NewItem = newItem;
			Index = index;
		}

		public CollectionUpdateType Type { get; private set; }

		public object NewItem { get; private set; }

		public object OldItem { get; private set; }

		/// <summary>
		/// -1 when the change was reported with new and old items.
		/// </summary>
		public int Index { get; private set; }

		/// <summary>
		/// The items the change names: the new one, else the old one; none for a clearing or reload.
		/// </summary>
		public IReadOnlyCollection<object> Items
		{
			get { return new[] { NewItem ?? OldItem }.Where(i => i != null).ToList(); }
		}
	}
}
