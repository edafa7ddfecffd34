/*
 * Disposal handling: Conventional (0), EnhancedJobDetailOff or EnhancedFull.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum DisposalType
	{
		Conventional,
		EnhancedJobDetailOff,
		EnhancedFull,
	}
}
