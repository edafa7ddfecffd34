/*
 * Static text-to-speech entry points on AVFoundation, with an optional language per call.
 */
using AVFoundation;
using Foundation;

namespace Dalvaria.WasteOnBoard.Util
{
	public static class TextToVoice
	{
		public static string DefaultLaguage = null;

		public static void Speak(string text)
		{
		}

		public static void Speak(string text, string language)
		{
		}
	}
}
