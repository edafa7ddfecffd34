/*
 * Document formats: ImgJpg (0), ImgPng, Pdf or Text.
 */
namespace Dalvaria.WasteOnBoard.Model.Features
{
	public enum DocumentType
	{
		ImgJpg,
		ImgPng,
		Pdf,
		Text
	}
}
