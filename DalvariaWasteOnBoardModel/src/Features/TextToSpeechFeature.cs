
/*
 * Implements ITextToSpeechFeature and IFeature with a get-only Kind and a Speak method that takes
 * text, a language and a speed of 4 by default.
 */
namespace Dalvaria.WasteOnBoard.Model.Features
{
	public class TextToSpeechFeature : ITextToSpeechFeature, IFeature
	{
		#region Properties

		public Feature Kind { get; }
		#endregion

		#region Public Methods

	    public void Speak(string text, string language, int speed = 4)
	    {
	    }

	    #endregion
	}
}
