/*
 * Order screen shown: OrderDetail (the zero default) or Map.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum OrderScreenType
	{
		OrderDetail,
		Map
	}
}
