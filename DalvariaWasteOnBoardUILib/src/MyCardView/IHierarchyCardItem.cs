/*
 * A card holding child cards, exposed read-only; changes go through add and remove.
 */
using System.Collections.ObjectModel;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public interface IHierarchyCardItem : ICardItem
	{
		ReadOnlyCollection<ICardItem> SubCards { get; }
		void AddSubItem(ICardItem item);
		void RemoveSubItem(ICardItem item);
	}
}
