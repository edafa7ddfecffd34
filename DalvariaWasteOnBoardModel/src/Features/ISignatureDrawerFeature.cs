/*
 * Feature contract that renders a Signature into a byte array.
 */
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Features
{
	public interface ISignatureDrawerFeature : IFeature
	{
		byte[] DrawSignature(Signature signature);
	}
}
