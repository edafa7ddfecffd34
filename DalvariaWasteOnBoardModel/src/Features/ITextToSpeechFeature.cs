/*
 * Feature contract that speaks text in a given language and speed.
 */
namespace Dalvaria.WasteOnBoard.Model.Features
{
	public interface ITextToSpeechFeature : IFeature
	{
		void Speak(string text, string language, int speed);
	}
}
