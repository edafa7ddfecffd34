/*
 * General info layout: Full (the zero default) or Slim.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum GeneralInfoStyle
	{
		Full,
		Slim
	}
}
