/*
 * Signature setting: Na (0), Allow or Required.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum SignatureType
	{
		Na,
		Allow,
		Required
	}
}
