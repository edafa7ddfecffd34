/*
 * Four kinds used in the VIR form model, from damage to signature.
 */
namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	public enum BaseKind
	{
		Damage, 
		Vir, 
		Camera, 
		Signature
	}
}
