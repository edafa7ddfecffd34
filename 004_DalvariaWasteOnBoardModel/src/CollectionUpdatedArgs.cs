using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Two forms: one with new and old items, and one with an item and its index.
	/// </summary>
	public class CollectionUpdatedArgs : EventArgs
	{
		public CollectionUpdatedArgs(CollectionUpdateType type, object newItem, object oldItem)
		{
		}

		public CollectionUpdatedArgs(CollectionUpdateType type, object newItem, int index)
		{
		}
	}
}
