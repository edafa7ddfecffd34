/*
 * Container exchange scope: None, RouteOnly, JobOnly or Full; zero is None.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum ContainerExchangeMethod
	{
		None,
		RouteOnly,
		JobOnly,
		Full
	}
}
