namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	/// <summary>
	/// A card that a list orders by its SortKey.
	/// </summary>
	public interface ISortableCardItem : ICardItem
	{
		string SortKey { get; }
	}
}
