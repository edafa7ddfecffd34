/*
 * A card exposes the UIView that displays it.
 */
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public interface ICardItem
	{
		UIView CardView { get; }
	}
}
